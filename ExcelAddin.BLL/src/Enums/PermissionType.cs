/*
 * Combinable permission bits: None is zero, AddIn and TellazoUser are separate bits.
 */
using System;

namespace ExcelAddin.BLL.Enums
{
    [Flags]
    public enum PermissionType
    {
        None = 0,
        AddIn = 1,
        TellazoUser = 2
    }
}
