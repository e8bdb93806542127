/*
 * Parses a string as an int, giving null when parsing fails.
 */
namespace ExcelAddin.BLL.Urils
{
    public static class StringsHelper
    {
        public static int? ToNullableInt(this string s)
        {
            return int.TryParse(s, out var i) ? i : (int?)null;
        }
    }
}
