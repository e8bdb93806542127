/*
 * Holds the new Jwt and Refresh token returned by a refresh.
 */
namespace ExcelAddin.BLL.Models
{
    public class RefreshTokenResponseModel
    {
        public string Jwt { get; set; }
        public string Refresh { get; set; }
    }
}
