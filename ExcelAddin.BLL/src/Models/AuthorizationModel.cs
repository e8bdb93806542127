using System;
using System.Text;
using Newtonsoft.Json;

namespace ExcelAddin.BLL.Models
{
    public class AuthorizationModel
    {
        public string Jwt { get; set; }
        public string RefreshToken { get; set; }

        /// <summary>
        /// The claims of Jwt, read from its middle (base64url) part; null without a Jwt.
        /// </summary>
        public JwtModel JwtModel
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Jwt)) return null;

                var payload = Jwt.Split('.')[1].Replace('-', '+').Replace('_', '/');
                payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
                return JsonConvert.DeserializeObject<JwtModel>(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
            }
        }
    }
}
