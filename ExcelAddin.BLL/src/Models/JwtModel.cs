/*
 * Holds the claims AuthorizationModel reads from a Jwt: Id, Eml, the Prn permission flags, and
 * nullable PrmEnd and TrlEnd times.
 */
using System;
using ExcelAddin.BLL.Enums;

namespace ExcelAddin.BLL.Models
{
    public class JwtModel
    {
        public int Id { get; set; }
        public string Eml { get; set; }
        public PermissionType Prn { get; set; }
        public DateTime? PrmEnd { get; set; }
        public DateTime? TrlEnd { get; set; }
    }
}
