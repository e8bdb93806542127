/*
 * Provides a static client for a remote JSON HTTP API, and keeps an in-memory string map of
 * session values that is mirrored to the registry. Login and RefreshToken put the returned tokens
 * into the map through SetData, which rewrites the registry on every change. DataModel reads the
 * tokens back from that map, and Get and Post add the Jwt as a bearer header. The account and
 * report methods catch a 401, refresh the tokens and then repeat themselves, while other web
 * failures give null. No token is sent until the map holds one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using ExcelAddin.BLL.Models;
using Newtonsoft.Json;

namespace ExcelAddin.BLL.Services
{
    public static class DataService
    {
        /// <summary>
        /// Process-wide map from registry value names to strings. It is null until SetData runs,
        /// and every reader in this class allows for that null.
        /// </summary>
        public static Dictionary<string, string> DataDictionaryModel { get; set; }

        /// <summary>
        /// Builds a new model on each read, filling only Jwt and RefreshToken from the map, so a
        /// change made through SetData shows up on the next read.
        /// </summary>
        public static AuthorizationModel DataModel
        {
            get
            {
                if (DataDictionaryModel?.ContainsKey(SettingsService.RegistryAccount) ?? false)
                {
                    JsonConvert.DeserializeObject<AuthorizationModel>(DataDictionaryModel[SettingsService.RegistryAccount] ??
                                                                      string.Empty);
                }

                // An absent key gives null, and a key holding null gives an empty string. For
                // example, the map {Token:"abc"} gives Jwt "abc" and RefreshToken null.
                var token = DataDictionaryModel?.ContainsKey(SettingsService.RegistryToken) ?? false
                    ? (DataDictionaryModel[SettingsService.RegistryToken] ?? string.Empty)
                    : null;
                var refreshToken = DataDictionaryModel?.ContainsKey(SettingsService.RegistryRefreshToken) ?? false
                    ? (DataDictionaryModel[SettingsService.RegistryRefreshToken] ?? string.Empty)
                    : null;

                return new AuthorizationModel
                {
                    Jwt = token,
                    RefreshToken = refreshToken
                };
            }
        }

        /// <summary>
        /// Creates the map on first use, then writes the whole map to the registry, not only the
        /// changed entry.
        /// </summary>
        public static void SetData(string key, string value)
        {
            if (DataDictionaryModel == null)
            {
                DataDictionaryModel = new Dictionary<string, string>();
            }

            DataDictionaryModel[key] = value;
            RegistryService.Write(DataDictionaryModel);
        }

        /// <summary>
        /// Keeps the caller's dictionary itself, so a later SetData(key, value) changes that same
        /// object. A null value clears the map and leaves the registry as it is.
        /// </summary>
        public static void SetData(Dictionary<string, string> value)
        {
            DataDictionaryModel = value;
            RegistryService.Write(DataDictionaryModel);
        }

        /// <summary>
        /// On a 401 it refreshes the tokens and calls itself again, and that second call sends the
        /// new Jwt. Any other status gives null, and so does a failure with no HTTP response,
        /// because its status is null and not Unauthorized.
        /// </summary>
        public static AuthorizationModel LoginAs(int accountId)
        {
            try
            {
                // The anonymous object becomes the request body, for example {"accountId":5}.
                var response = Post<BaseApiResponseModel<AuthorizationModel>>(SettingsService.ApiLoginAs, new
                {
                    accountId
                });

                return response.Data;
            }
            catch (WebException e)
            {
                if ((e.Response as HttpWebResponse)?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    return null;
                }
                else if (!RefreshToken())
                {
                    return null;
                }

                return LoginAs(accountId);
            }
        }

        public static bool Login(string email, string password)
        {
            try
            {
                // Sent without a bearer header, since no valid session exists yet.
                var response = Post<BaseApiResponseModel<AuthorizationModel>>(SettingsService.ApiLogin, new
                {
                    email,
                    password
                }, false);

                // These three SetData calls write the registry three times. The account entry is
                // stored as JSON holding only the eml field.
                SetData(SettingsService.RegistryToken, response.Data.Jwt);
                SetData(SettingsService.RegistryRefreshToken, response.Data.RefreshToken);
                SetData(SettingsService.RegistryAccount, JsonConvert.SerializeObject(new
                {
                    eml = response.Data.JwtModel.Eml
                }));
                return true;
            }
            catch (Exception e)
            {
                // Every failure leaves as a plain Exception with the same message, so this method
                // never returns false.
                throw new Exception(e.Message);
            }
        }

        public static bool RefreshToken()
        {
            try
            {
                // Sent without a bearer header. Both tokens come from the in-memory map, not
                // straight from the registry.
                var response = Post<BaseApiResponseModel<RefreshTokenResponseModel>>(SettingsService.ApiRefreshToken, new
                {
                    token = DataModel.Jwt,
                    refreshToken = DataModel.RefreshToken
                }, false);

                // The new refresh token comes back under the field Refresh, not RefreshToken.
                SetData(SettingsService.RegistryToken, response.Data.Jwt);
                SetData(SettingsService.RegistryRefreshToken, response.Data.Refresh);

                return true;
            }
            catch (Exception e)
            {
                // A failed refresh throws here, so a data method that calls it fails with this
                // exception instead of returning null.
                throw new Exception(e.Message);
            }
        }

        public static IEnumerable<ReportItemModel> GetReportList(int? accountId = null)
        {
            try
            {
                // With an accountId it calls the admin list, for example
                // ".../report/list/admin?accountId=7". Without one it calls the list for the
                // signed-in user.
                var response = Get<BaseApiResponseModel<IEnumerable<ReportItemModel>>>(accountId.HasValue
                    ? $"{SettingsService.ApiGetReportListAdmin}?accountId={accountId}"
                    : SettingsService.ApiGetReportList);

                return response.Data;
            }
            catch (WebException e)
            {
                if ((e.Response as HttpWebResponse)?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    return null;
                }
                else if (!RefreshToken())
                {
                    return null;
                }

                return GetReportList(accountId);
            }
        }

        public static ReportViewModel GetReport(int id)
        {
            try
            {
                // Fills the {0} placeholder, so id 42 gives ".../report/42/view".
                var response = Get<BaseApiResponseModel<ReportViewModel>>
                    (string.Format(SettingsService.ApiGetReport, id));

                return response.Data;
            }
            catch (WebException e)
            {
                if ((e.Response as HttpWebResponse)?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    return null;
                }
                else if (!RefreshToken())
                {
                    return null;
                }

                return GetReport(id);
            }
        }

        public static IEnumerable<AccountItemModel> GetAccountList()
        {
            try
            {
                var response = Get<BaseApiResponseModel<IEnumerable<AccountItemModel>>>(SettingsService.ApiGetAccountList);

                return response.Data;
            }
            catch (WebException e)
            {
                if ((e.Response as HttpWebResponse)?.StatusCode != HttpStatusCode.Unauthorized)
                {
                    return null;
                }
                else if (!RefreshToken())
                {
                    return null;
                }

                return GetAccountList();
            }
        }

        public static bool SendContactUsEmail(EmailSupportModel model)
        {
            try
            {
                // Sent without a bearer header. Only web failures are rewrapped, and other
                // exceptions pass through unchanged.
                var response = Post<BaseApiResponseModel<bool>>(SettingsService.ApiSendEmailToSupport, new
                {
                    email = model.Email,
                    name = model.Name,
                    message = model.Message
                }, false);

                return response.Data;
            }
            catch (WebException e)
            {
                throw new Exception(e.Message);
            }
        }

        public static bool IsNewVersionAvailable(string version)
        {
            try
            {
                // The version is appended as-is as a query parameter, and no token is sent.
                var response = Get<BaseApiResponseModel<bool>>($"{SettingsService.ApiCheckNewVersion}?version={version}", false);

                return response.Data;
            }
            catch (WebException e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// Sends a GET and deserializes the whole response body into T.
        /// </summary>
        public static T Get<T>(string url, bool useJwt = true, string userAgent = null)
        {
            // Changes the process-wide protocol setting on every call, and this affects every
            // later request in the process.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var request = WebRequest.Create(url);
            request.Method = "GET";
            request.ContentType = "application/json";
            ((HttpWebRequest)request).Referer = "https://tellazo.example";
            ((HttpWebRequest)request).UserAgent = userAgent ?? SettingsService.ApiUserAgent;

            // The header is added only when useJwt is true and the stored Jwt is not blank.
            if (!string.IsNullOrWhiteSpace(DataModel?.Jwt) & useJwt)
            {
                request.Headers["Authorization"] = $"Bearer {DataModel.Jwt}";
            }

            // HttpWebRequest throws a WebException for an error status. The callers' catch blocks
            // depend on this to find a 401.
            var response = request.GetResponse();
            var dataStream = response.GetResponseStream();
            var reader = new StreamReader(dataStream);
            var result = reader.ReadToEnd();
            var resultData = JsonConvert.DeserializeObject<T>(result);
            // Closing the stream hands the connection back; an open one holds it until it is
            // collected, and later calls to the same host wait for it.
            reader.Close();
            dataStream.Close();

            return resultData;
        }

        /// <summary>
        /// Serializes data to JSON as the body, then reads and deserializes the response just as
        /// Get does.
        /// </summary>
        public static T Post<T>(string url,
            object data, bool useJwt = true, string userAgent = null)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var request = WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "application/json";
            ((HttpWebRequest)request).Referer = "https://tellazo.example";
            ((HttpWebRequest)request).UserAgent = userAgent ?? SettingsService.ApiUserAgent;

            if (!string.IsNullOrWhiteSpace(DataModel?.Jwt) & useJwt)
            {
                request.Headers["Authorization"] = $"Bearer {DataModel.Jwt}";
            }

            var json = JsonConvert.SerializeObject(data);
            var byteArray = Encoding.UTF8.GetBytes(json);
            // ContentLength counts UTF-8 bytes, not characters. For example, the body "é" has one
            // character but two bytes.
            request.ContentLength = byteArray.Length;
            var dataStream = request.GetRequestStream();
            dataStream.Write(byteArray, 0, byteArray.Length);
            // The request stream has to be written and closed before GetResponse sends the
            // request.
            dataStream.Close();
            var response = request.GetResponse();
            dataStream = response.GetResponseStream();
            var reader = new StreamReader(dataStream);
            var result = reader.ReadToEnd();
            var resultData = JsonConvert.DeserializeObject<T>(result);
            reader.Close();
            dataStream.Close();

            return resultData;
        }
    }
}
