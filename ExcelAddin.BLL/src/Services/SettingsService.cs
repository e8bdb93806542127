/*
 * Holds the fixed names used across the services: user-agent strings, registry paths and value
 * names, and the site and API addresses built from two roots.
 */
using System;
using System.Diagnostics;

namespace ExcelAddin.BLL.Services
{
    public static class SettingsService
    {
        /// <summary>
        /// ApiUserAgent is the default User-Agent that DataService.Get and Post send when no other
        /// is given.
        /// </summary>
        public static readonly string ApiUserAgent = "ExcelAddinApiAgent";
        public static readonly string WebUserAgent = "ExcelAddinWebBrowserAgent";
        /// <summary>
        /// RegistryService stores each of these value names under this path.
        /// </summary>
        public static readonly string RegistryDataPath = "Software\\Tellazo Inc.\\Tellazo Office";
        public static readonly string RegistryToken = "Token";
        public static readonly string RegistryRefreshToken = "RefreshToken";
        public static readonly string RegistryAccount = "Account";
        public static readonly string RegistryBank = "Bank";
        public static readonly string RegistryRootAddinPath = "Software\\Microsoft\\Office\\Excel\\Addins\\Tellazo";
        public static readonly string RegistryVersion = "Version";

        /// <summary>
        /// With a debugger attached, the local development servers are used; the choice is fixed
        /// once, when the class initializes.
        /// TELLAZO_SITE_ROOT and TELLAZO_API_ROOT, when set, come first.
        /// </summary>
        private static readonly string SiteRoot = Environment.GetEnvironmentVariable("TELLAZO_SITE_ROOT") ?? (Debugger.IsAttached ? "http://localhost:4200" : "https://app.tellazo.example");
        private static readonly string ApiSiteRoot = Environment.GetEnvironmentVariable("TELLAZO_API_ROOT") ?? (Debugger.IsAttached ? "https://localhost:44330" : "https://api.tellazo.example");
        public static readonly string DownloadUrl = "https://www.tellazo.example/excel-add-in";
        /// <summary>
        /// The doubled braces leave a literal {0} in the result, and a later string.Format fills it
        /// in.
        /// </summary>
        public static readonly string QueryUrl = $"{SiteRoot}/excel/query/{{0}}";

        /// <summary>
        /// Each endpoint is built once from ApiSiteRoot, so each one follows the root chosen when
        /// the class initializes.
        /// </summary>
        public static readonly string ApiCheckNewVersion = $"{ApiSiteRoot}/excel-addin/check-new-version";
        public static readonly string ApiLogin = $"{ApiSiteRoot}/excel-addin/login";
        public static readonly string ApiLoginAs = $"{ApiSiteRoot}/excel-addin/login-as";
        public static readonly string ApiRefreshToken = $"{ApiSiteRoot}/excel-addin/refresh-token";
        public static readonly string ApiGetAccountList = $"{ApiSiteRoot}/excel-addin/account-list";
        public static readonly string ApiGetReportList = $"{ApiSiteRoot}/excel-addin/report/list";
        public static readonly string ApiGetReportListAdmin = $"{ApiSiteRoot}/excel-addin/report/list/admin";
        /// <summary>
        /// The {0} placeholder is filled with the report id, as DataService.GetReport does with
        /// string.Format.
        /// </summary>
        public static readonly string ApiGetReport = $"{ApiSiteRoot}/excel-addin/report/{{0}}/view";
        public static readonly string ApiSendEmailToSupport = $"{ApiSiteRoot}/excel-addin/email-support";
    }
}
