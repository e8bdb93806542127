using System;
using System.Linq;
using System.Windows.Forms;
using ExcelAddin.BLL.Services;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.Win32;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelAddin.Tests
{
    /// <summary>The ribbon's jobs, loaded as the host loads the add-in, against the API stand-in.</summary>
    public class RibbonTests : ApiTest
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own Excel
        /// application.
        /// </summary>
        private readonly Excel.Application _excel = new Excel.Application();
        private readonly RibbonBase _ribbon;

        public RibbonTests()
        {
            // The add-in is built with the Excel application and factory, and it yields exactly
            // one ribbon.
            _ribbon = new ThisAddIn(_excel, new ApplicationFactory()).CreateRibbonObjects().Single();
        }

        private RibbonButton SignInBtn => Control<RibbonButton>("signInBtn");

        private RibbonDropDown OpenDropDown => Control<RibbonDropDown>("openDropDown");

        private RibbonGallery RefreshGallery => Control<RibbonGallery>("refreshGallery");

        private T Control<T>(string name) where T : RibbonComponent
        {
            var groups = _ribbon.Tabs.Single().Groups;
            // Groups are searched together with their items, so group names such as sharingGroup
            // resolve the same way as buttons; Single throws when a name is missing or occurs
            // twice.
            return groups.Cast<RibbonComponent>().Concat(groups.SelectMany(g => g.Items)).OfType<T>().Single(c => c.Name == name);
        }

        private void SignIn(string email, string password)
        {
            // The handler must be registered before the click, because the click shows the dialog
            // modally and returns only after it closes; the timer ticks inside that modal loop.
            OnDialog<LoginForm>(form =>
            {
                form.Controls["emailTextBox"].Text = email;
                form.Controls["passwordTextBox"].Text = password;
                ((Button)form.Controls["signInButton"]).PerformClick();
            });
            SignInBtn.PerformClick();
        }

        /// <summary>Signs Ann in with a subscription and waits for her reports.</summary>
        private void SignInPaid()
        {
            Server.Grant(Ann, 1, prmEnd: Tomorrow);
            SignIn(Ann, "ann-pass");
            // Three items means index 0 plus Ann's two reports at indexes 1 and 2.
            Until(() => OpenDropDown.Items.Count == 3);
        }

        private Excel.Worksheet Open(int item)
        {
            // The sheet count is taken first so that the wait below can tell when opening has
            // added a sheet.
            var sheets = _excel.Sheets.Cast<Excel.Worksheet>().Count();
            OpenDropDown.SelectedItem = OpenDropDown.Items[item];
            OpenDropDown.PerformSelectionChanged();
            Until(() => _excel.Sheets.Cast<Excel.Worksheet>().Count() > sheets);
            Excel.Worksheet sheet = _excel.ActiveSheet;
            // The new sheet is ready once it has been renamed away from a default "Sheet" name and
            // Excel is interactive again.
            Until(() => !sheet.Name.StartsWith("Sheet") && _excel.Interactive);
            return sheet;
        }

        [Fact]
        public void Load_WithAStoredToken_ListsTheReports_WithoutOne_LocksTheRibbon()
        {
            // The version stored in the registry is what appears in the group label below.
            Registry.CurrentUser.CreateSubKey(SettingsService.RegistryRootAddinPath).SetValue(SettingsService.RegistryVersion, "1.0.3");
            _ribbon.PerformLoad();
            Assert.Equal("Tellazo (ver. 1.0.3)", Control<RibbonGroup>("sharingGroup").Label);
            Assert.True(SignInBtn.Visible);
            Assert.False(RefreshGallery.Enabled);

            Server.Grant(Ann, 1, prmEnd: Tomorrow);
            DataService.Login(Ann, "ann-pass");
            // Clearing the cached model makes the second load rebuild the session from the stored
            // token alone.
            DataService.DataDictionaryModel = null;
            _ribbon.PerformLoad();
            Until(() => OpenDropDown.Items.Count == 3);
            Assert.Equal("Monthly sales", OpenDropDown.Items[1].Label);
            Assert.False(SignInBtn.Visible);
        }

        [Fact]
        public void SignIn_LocksAnUnpaidAccount_AndUnlocksAPaidOne()
        {
            SignIn(Ann, "ann-pass");
            Assert.True(SignInBtn.Visible);
            Assert.False(Control<RibbonButton>("createReportBtn").Enabled);
            Form message = null;
            // Signing in an unpaid account raises a "Subscription" message; Close goes through
            // Invoke so it runs on the thread that owns that form.
            Until(() => (message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Subscription")) != null);
            message.Invoke(new Action(message.Close));

            SignInPaid();
            Assert.True(Control<RibbonButton>("signOutBtn").Visible);
            Assert.True(Control<RibbonButton>("synchronizeBtn").Enabled);
            Assert.False(Control<RibbonGroup>("adminGroup").Visible);
        }

        [Fact]
        public void SignOut_LocksTheRibbonAndClearsTheSession()
        {
            SignInPaid();
            Control<RibbonButton>("signOutBtn").PerformClick();

            Assert.True(SignInBtn.Visible);
            Assert.False(OpenDropDown.Enabled);
            Assert.False(RegistryService.GetAll().ContainsKey(SettingsService.RegistryToken));
        }

        [Fact]
        public void OpenReport_RendersItIntoANewSheetWithAUniqueNameAndItsReportId()
        {
            SignInPaid();
            var first = Open(1);
            var second = Open(1);

            // Opening the same report twice gives the second sheet a " (1)" suffix instead of a
            // clashing name.
            Assert.Equal(new[] { "Sheet1", "Sales", "Sales (1)" }, _excel.Sheets.Cast<Excel.Worksheet>().Select(s => s.Name));
            Assert.Equal("Revenue", second.Cells[1, 3]);
            Assert.Equal(420.25, second.Cells[4, 3]);
            // The sheet's only custom property holds the report id as the string "11".
            Assert.Equal("11", first.CustomProperties.Cast<Excel.CustomProperty>().Single().Value);
        }

        [Fact]
        public void Refresh_RendersTheActiveSheetOrAllReportSheetsAgain()
        {
            SignInPaid();
            var sales = Open(1);
            var customers = Open(2);
            sales.Cells[2, 1] = "changed";
            customers.Cells[2, 1] = "changed";

            // Item 0 refreshes only the active sheet, which is Customers because it was opened
            // last, so Sales keeps its edit.
            RefreshGallery.SelectedItem = RefreshGallery.Items[0];
            RefreshGallery.PerformClick();
            Until(() => "Acme".Equals(customers.Cells[2, 1]));
            Assert.Equal("changed", sales.Cells[2, 1]);

            customers.Cells[2, 1] = "changed";
            // Item 1 refreshes every report sheet; the asserts follow without waiting, so this
            // path finishes before PerformClick returns.
            RefreshGallery.SelectedItem = RefreshGallery.Items[1];
            RefreshGallery.PerformClick();
            Assert.Equal("Jan", sales.Cells[2, 1]);
            Assert.Equal("Acme", customers.Cells[2, 1]);
            // Refreshing rewrites the existing sheets in place and adds none.
            Assert.Equal(new[] { "Sheet1", "Sales", "Customers" }, _excel.Sheets.Cast<Excel.Worksheet>().Select(s => s.Name));
        }

        [Fact]
        public void Synchronize_BuildsTheReportListsAgain()
        {
            SignInPaid();
            // Emptying the list first shows that Synchronize refills it, rather than it being left
            // over from sign-in.
            OpenDropDown.Items.Clear();

            Control<RibbonButton>("synchronizeBtn").PerformClick();
            Until(() => OpenDropDown.Items.Count == 3);
            // The edit drop-down is rebuilt with the same three items.
            Assert.Equal(3, Control<RibbonDropDown>("editDropDown").Items.Count);
        }

        [Fact]
        public void Admin_PicksAnAccountInTheGalleryAndGetsItsReports()
        {
            Server.Grant(Ann, 2);
            SignIn(Ann, "ann-pass");
            var accounts = Control<RibbonGallery>("accountGallery");
            Until(() => accounts.Items.Count == 2 && OpenDropDown.Items.Count == 3);
            Assert.True(Control<RibbonGroup>("adminGroup").Visible);
            // The gallery starts on the signed-in account, labelled as full name with the email in
            // parentheses.
            Assert.Equal("Ann Lee (ann@example.com)", accounts.SelectedItem.Label);

            accounts.SelectedItem = accounts.Items[1];
            accounts.PerformClick();
            // Account 2 has a single report, so its list holds two items.
            Until(() => OpenDropDown.Items.Count == 2);
            Assert.Equal("Bob Stone", Control<RibbonGroup>("adminGroup").Label);
            Assert.Equal("Stock levels", OpenDropDown.Items[1].Label);
        }

        [Fact]
        public void Edit_OpensTheEditorForThePickedReport()
        {
            SignInPaid();
            WebForm editor = null;
            // The handler stores the editor it finds and sets report 11 on it, so editor is set by
            // the time the selection change returns.
            OnDialog<WebForm>(form => (editor = form).SetReportId(11));
            var edit = Control<RibbonDropDown>("editDropDown");
            edit.SelectedItem = edit.Items[1];
            edit.PerformSelectionChanged();

            Assert.Equal(11, editor.ExternalReportId);
            // The edit drop-down's selection is cleared after the editor has been used.
            Assert.Null(edit.SelectedItem);
        }

        [Fact]
        public void Create_RendersTheReportThePageSavedIntoANewSheet()
        {
            SignInPaid();
            // Report 12 stands for the report the page saved.
            OnDialog<WebForm>(form => form.SetReportId(12));
            // Setting DialogResult on the modal box titled "Report" closes it with Yes.
            OnDialog<Form>(box => box.DialogResult = DialogResult.Yes, "Report");
            Control<RibbonButton>("createReportBtn").PerformClick();

            Until(() => _excel.Sheets.Cast<Excel.Worksheet>().Any(s => s.Name == "Customers") && _excel.Interactive);
            Assert.Equal("Globex", _excel.ActiveSheet.Cells[3, 1]);
            // Creating the report leaves the open list at three items.
            Assert.Equal(3, OpenDropDown.Items.Count);
        }

        [Fact]
        public void Help_SendsWhatTheFieldsHold_AndAsksForAnEmptyOne()
        {
            var status = new string[2];
            // The status texts are captured inside the handler, before the form closes: the first
            // send has an empty message field, and the second has one.
            OnDialog<HelpForm>(form =>
            {
                form.Controls["nameTextBox"].Text = "Ann";
                form.Controls["emailTextBox"].Text = Ann;
                ((Button)form.Controls["sendButton"]).PerformClick();
                status[0] = form.Controls["statusLabel"].Text;
                form.Controls["messageTextBox"].Text = "Refresh is slow";
                ((Button)form.Controls["sendButton"]).PerformClick();
                status[1] = form.Controls["statusLabel"].Text;
                form.Close();
            });
            Control<RibbonButton>("helpBtn").PerformClick();

            Assert.Equal("Please enter your message.", status[0]);
            Assert.Equal("Your message has been sent.", status[1]);
            Assert.Contains("Ann <ann@example.com>: Refresh is slow", ServerLog.ToString());
        }
    }
}
