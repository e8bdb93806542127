using System;
using System.Linq;
using ExcelAddin.BLL.Models;
using ExcelAddin.BLL.Services;
using Microsoft.Win32;
using Xunit;

namespace ExcelAddin.Tests
{
    public class DataServiceTests : ApiTest
    {
        [Fact]
        public void Login_StoresTokenRefreshTokenAndAccount()
        {
            Assert.True(DataService.Login(Ann, "ann-pass"));

            var stored = RegistryService.GetAll();
            Assert.Equal(DataService.DataModel.Jwt, stored[SettingsService.RegistryToken]);
            Assert.False(string.IsNullOrEmpty(stored[SettingsService.RegistryRefreshToken]));
            // The stored account value is JSON holding only the signed-in email under the key eml.
            Assert.Equal("{\"eml\":\"ann@example.com\"}", stored[SettingsService.RegistryAccount]);
            Assert.Equal(1, DataService.DataModel.JwtModel.Id);
        }

        [Fact]
        public void Login_WithWrongPassword_ThrowsTheServersAnswer()
        {
            // A refused login surfaces as a plain Exception whose message carries the server's 401
            // status, and no token is kept.
            var error = Assert.Throws<Exception>(() => DataService.Login(Ann, "wrong"));

            Assert.Contains("401", error.Message);
            Assert.Null(DataService.DataModel.Jwt);
        }

        [Fact]
        public void ExpiredToken_IsRenewedOnceAndTheCallRetried()
        {
            // The grant is set before signing in so that the report list call below succeeds once
            // the token is renewed.
            Server.Grant(Ann, 1, prmEnd: Tomorrow);
            DataService.Login(Ann, "ann-pass");
            var expired = DataService.DataModel.Jwt;
            Server.ExpireTokens();

            // The call meets an expired token, renews it with the stored refresh token, retries,
            // and returns Ann's two reports.
            Assert.Equal(2, DataService.GetReportList().Count());
            Assert.NotEqual(expired, RegistryService.GetAll()[SettingsService.RegistryToken]);

            Server.ExpireTokens();
            // With a refresh token the server does not know, renewal fails and the call throws
            // instead of retrying again.
            DataService.SetData(SettingsService.RegistryRefreshToken, "unknown");
            Assert.Throws<Exception>(() => DataService.GetReportList());
        }

        [Fact]
        public void GetReportList_ListsOwnReportsForAPaidCallerAndAnyAccountsForAnAdmin()
        {
            DataService.Login(Ann, "ann-pass");
            // Under the constructor's level-0 grant with no end dates, the list comes back null
            // rather than throwing.
            Assert.Null(DataService.GetReportList());

            Server.Grant(Ann, 0, trlEnd: Tomorrow);
            Assert.Equal(new[] { "Monthly sales", "Top customers" }, DataService.GetReportList().Select(r => r.Title));
            // Asking for account 2 under a grant below 2 also yields null.
            Assert.Null(DataService.GetReportList(2));

            Server.Grant(Ann, 2);
            Assert.Equal(21, DataService.GetReportList(2).Single().Id);
        }

        [Fact]
        public void GetReport_ReturnsTheViewOrNullWhenThereIsNone()
        {
            Server.Grant(Ann, 1, prmEnd: Tomorrow);
            DataService.Login(Ann, "ann-pass");

            var report = DataService.GetReport(11);
            Assert.Equal("Sales", report.Name);
            Assert.Equal(new[] { "Month", "Units", "Revenue" }, report.Columns);
            // Rows[1] is the second data row; whole numbers come back as Int64, hence 9L and 255L.
            Assert.Equal(new object[] { "Feb", 9L, 255L }, report.Rows[1]);
            // Report 21 belongs to account 2, so Ann gets null for it under grant level 1.
            Assert.Null(DataService.GetReport(21));
        }

        [Fact]
        public void Admin_ListsAccountsAndLogsInAsAnother()
        {
            DataService.Login(Ann, "ann-pass");
            Assert.Null(DataService.LoginAs(2));

            Server.Grant(Ann, 2);
            Assert.Equal(new[] { "Ann Lee", "Bob Stone" }, DataService.GetAccountList().Select(a => a.FullName));
            Assert.Equal(Bob, DataService.LoginAs(2).JwtModel.Eml);
        }

        [Fact]
        public void SendContactUsEmail_ReachesSupportWithoutSigningIn()
        {
            // No Login call is made here; the constructor cleared the stored session.
            Assert.True(DataService.SendContactUsEmail(new EmailSupportModel { Email = Bob, Name = "Bob", Message = "Hello support" }));
            Assert.Contains("Bob <bob@example.com>: Hello support", ServerLog.ToString());
        }

        [Fact]
        public void IsNewVersionAvailable_ComparesWithTheLatestVersion()
        {
            // The two answers place the server's latest version above 1.1.9 and not above 1.2.0.
            Assert.True(DataService.IsNewVersionAvailable("1.1.9"));
            Assert.False(DataService.IsNewVersionAvailable("1.2.0"));
        }

        [Fact]
        public void SetData_WritesThrough_AndClearRemovesOnlyTheSessionValues()
        {
            DataService.SetData(SettingsService.RegistryToken, "token");
            DataService.SetData("Other", "kept");
            Assert.Equal("token", RegistryService.GetAll()[SettingsService.RegistryToken]);

            // Clear removes only the session values, so the unrelated Other value is the single
            // one left.
            RegistryService.Clear();
            Assert.Equal("kept", RegistryService.GetAll().Single().Value);
            // Other is removed by hand because Clear keeps it, and a leftover would break later
            // tests that expect an empty or single-valued store.
            Registry.CurrentUser.OpenSubKey(SettingsService.RegistryDataPath, true).DeleteValue("Other");
        }
    }
}
