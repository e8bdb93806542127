namespace ExcelAddin
{
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using BLL.Services;

    /// <summary>
    /// Shows the web query editor for a report of an account, signed in as that account. The page
    /// hands a saved report's id back through window.external.SetReportId, which closes the form.
    /// </summary>
    [ComVisible(true)]
    public class WebForm : Form
    {
        private readonly WebBrowser webBrowser = new WebBrowser { Dock = DockStyle.Fill };

        public WebForm()
        {
            Text = "Tellazo Query";
            ClientSize = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterScreen;
            webBrowser.ObjectForScripting = this;
            Controls.Add(webBrowser);
        }

        public int? ExternalReportId { get; private set; }

        public void EditReport(string reportId, int accountId)
        {
            Open(reportId, accountId);
        }

        public void CreateReport(int accountId)
        {
            Open(string.Empty, accountId);
        }

        /// <summary>Called by the page, through window.external, once it has saved a report.</summary>
        public void SetReportId(int reportId)
        {
            ExternalReportId = reportId;
            Close();
        }

        private void Open(string reportId, int accountId)
        {
            var authorization = DataService.LoginAs(accountId);
            webBrowser.Navigate(string.Format(SettingsService.QueryUrl, reportId), null, null,
                $"Authorization: Bearer {authorization?.Jwt}\r\nUser-Agent: {SettingsService.WebUserAgent}\r\n");
        }
    }
}
