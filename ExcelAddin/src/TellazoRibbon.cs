/*
 * Builds the add-in's ribbon tab for Excel workbooks and drives sign-in, the report lists, loading
 * reports into worksheets and refreshing them. On load, values read from the registry go to
 * DataService. If a token entry is present, the report and account lists are fetched on a
 * background task; otherwise the session is cleared. Sign-in, account selection and Synchronize
 * all call LoadReports, which rebuilds both drop-downs and switches the ribbon to its signed-in
 * state, while a failure there or in LoadAccounts calls Logout. A report travels LoadReport →
 * RenderReport → SheetService, and each rendered sheet keeps a "ReportId" custom property that the
 * refresh gallery later reads back.
 */
namespace ExcelAddin
{
    using Excel = Microsoft.Office.Interop.Excel;
    using System;
    using System.Windows.Forms;
    using BLL.Services;
    using BLL.Urils;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.ComponentModel;
    using BLL.Enums;
    using System.Diagnostics;
    using Microsoft.Office.Tools.Ribbon;

    public partial class TellazoRibbon : RibbonBase
    {
        /// <summary>
        /// Label that reportGroup returns to after each "Loading..." or "Rendering..." status text;
        /// the designer also uses it as the group's initial label.
        /// </summary>
        private const string DefaultDataGroupLabel = "Data Queries";
        /// <summary>
        /// Workers queued by "Refresh All". The list is cleared and refilled on each run and then
        /// drained one worker at a time.
        /// </summary>
        private readonly List<BackgroundWorker> _workers = new List<BackgroundWorker>();

        /// <summary>
        /// Restores a saved session when the ribbon loads. Any exception while reading or applying
        /// the stored values ends in Logout, so the ribbon starts signed out instead of
        /// half-initialised.
        /// </summary>
        private void TellazoRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            // Marks the tab and the help group with "_dev" only when a debugger is attached.
            if (Debugger.IsAttached)
            {
                // Debug label
                sharingGroup.Label += "_dev";
                tellazoTab.Label += "_dev";
            }

            var version = RegistryService.GetVersion();
            if (!string.IsNullOrWhiteSpace(version))
            {
                sharingGroup.Label += $" (ver. {version})";
            }

            try
            {
                // The stored session counts only if the token key exists and its value is
                // non-null; a missing key or a null value both lead to Logout, which also wipes
                // the registry values.
                DataService.SetData(RegistryService.GetAll());
                if (DataService.DataDictionaryModel.ContainsKey(SettingsService.RegistryToken) && DataService.DataDictionaryModel[SettingsService.RegistryToken] != null)
                {
                    // appLoading is true here, so a failure inside these loads signs the user out
                    // silently instead of showing a message box at Excel start-up.
                    Task.Factory.StartNew(() =>
                    {
                        LoadReports(appLoading: true);
                        LoadAccounts(appLoading: true);
                    });
                }
                else
                {
                    Logout();
                }
            }
            catch (System.Exception)
            {
                Logout();
            }
        }

        /// <summary>
        /// The permission checks run in FormClosed, after the modal login dialog returns. By then
        /// the login has either filled DataService or left it empty.
        /// </summary>
        private void signInBtn_Click(object sender, RibbonControlEventArgs e)
        {
            var loginForm = new LoginForm();
            loginForm.FormClosed += (o, args) =>
            {
                try
                {
                    // An empty or null dictionary means the login stored nothing, for example when
                    // the dialog was cancelled, so the ribbon is left as it was.
                    if (DataService.DataDictionaryModel?.Any() != true) return;

                    // Admins skip the subscription checks. Other users need either the AddIn
                    // permission flag with PrmEnd still in the future, or a TrlEnd still in the
                    // future; otherwise the ribbon is locked.
                    if (!IsAdmin())
                    {
                        if (DataService.DataModel?.JwtModel.PrmEnd > DateTime.UtcNow &&
                            DataService.DataModel?.JwtModel.Prn.HasFlag(PermissionType.AddIn) == true)
                        {
                            //// user has addin permission > continue working
                        }
                        else if (DataService.DataModel?.JwtModel.TrlEnd > DateTime.UtcNow)
                        {
                            //// user is in trial period > continue working
                        }
                        else
                        {
                            //// not authorized or no active permissions > LOCK
                            SetAccountNotAuthorized();
                            // The message box is shown from a separate task, so the FormClosed
                            // handler can return at once.
                            Task.Factory.StartNew(() =>
                            {
                                MessageBox.Show("Your Tellazo subscription does not support Excel Add-In Queries. Please contact us at support@vendor.example\u200B.", "Subscription", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            });
                            return;
                        }
                    }


                    // LoadReports ends by calling SetAccountAuthorized, so the controls are only
                    // enabled once the report list has been fetched.
                    Task.Factory.StartNew(() =>
                    {
                        LoadAccounts();
                        LoadReports();
                    });
                }
                catch
                {
                    // ignored
                }
            };
            loginForm.ShowDialog();
        }

        private void signOutBtn_Click(object sender, RibbonControlEventArgs e)
        {
            Logout();
        }

        /// <summary>
        /// Signed-out state: only Sign In stays usable, every report action is disabled and the
        /// admin group is hidden. It mirrors SetAccountAuthorized.
        /// </summary>
        private void SetAccountNotAuthorized()
        {
            signInBtn.Visible = true;
            signOutBtn.Visible = false;
            refreshGallery.Enabled = false;
            openDropDown.Enabled = false;
            editDropDown.Enabled = false;
            createReportBtn.Enabled = false;
            synchronizeBtn.Enabled = false;
            adminGroup.Visible = false;
        }

        /// <summary>
        /// The admin group is shown only when IsAdmin holds for the current token.
        /// </summary>
        private void SetAccountAuthorized()
        {
            refreshGallery.Enabled = true;
            signInBtn.Visible = false;
            signOutBtn.Visible = true;
            openDropDown.Enabled = true;
            editDropDown.Enabled = true;
            createReportBtn.Enabled = true;
            synchronizeBtn.Enabled = true;
            adminGroup.Visible = IsAdmin();
        }

        /// <summary>
        /// Clears the in-memory session, then the persisted registry values, then the UI. It is the
        /// common fallback for every load or authorization failure in this class.
        /// </summary>
        private void Logout()
        {
            DataService.DataDictionaryModel?.Clear();
            RegistryService.Clear();
            SetAccountNotAuthorized();
        }

        /// <summary>
        /// Item Tags hold report ids set in LoadReports. The blank first entry has no Tag, so
        /// picking it does nothing.
        /// </summary>
        private void openDropDown_SelectionChanged(object sender, RibbonControlEventArgs e)
        {
            var reportId = openDropDown.SelectedItem.Tag?.ToString();

            if (string.IsNullOrWhiteSpace(reportId)) return;

            // Clears the selection once the id has been read, so the drop-down shows nothing
            // selected again.
            openDropDown.SelectedItem = null;

            var bw = new BackgroundWorker();
            bw.DoWork += (_, args) =>
            {
                // Opening a report always adds a fresh worksheet. The Tag string is parsed back to
                // the int id.
                LoadReport(int.Parse(reportId), Globals.ThisAddIn.Application.Worksheets.Add() as Excel.Worksheet);
            };
            bw.RunWorkerAsync();
        }

        private void editDropDown_SelectionChanged(object sender, RibbonControlEventArgs e)
        {
            // The account comes from the gallery selection (an int Tag set in LoadAccounts) or,
            // when there is none, from the token's own Id. If neither is available, the user is
            // signed out.
            var accountId = accountGallery?.SelectedItem?.Tag as int?;
            if (accountId == null) accountId = DataService.DataModel?.JwtModel?.Id;
            if (accountId == null)
            {
                Logout();
            }
            else
            {
                var reportId = editDropDown?.SelectedItem?.Tag?.ToString();
                if (string.IsNullOrWhiteSpace(reportId)) return;

                editDropDown.SelectedItem = null;

                // The report editor runs modally, and the report id is passed as a string.
                var webForm = new WebForm();
                webForm.EditReport(reportId, accountId.Value);
                webForm.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the web editor in create mode. When it closes with an ExternalReportId, the report
        /// list is reloaded and the new report is rendered.
        /// </summary>
        private void createReportBtn_Click(object sender, RibbonControlEventArgs e)
        {
            var accountId = accountGallery?.SelectedItem?.Tag as int?;
            if (accountId == null) accountId = DataService.DataModel?.JwtModel?.Id;
            if (accountId == null)
            {
                Logout();
            }
            else
            {
                var webForm = new WebForm();
                webForm.FormClosed += (o, args) =>
                {
                    try
                    {
                        if (DataService.DataDictionaryModel?.Any() != true || !webForm.ExternalReportId.HasValue) return;

                        // Runs synchronously inside the handler, so the drop-downs already list
                        // the new report before the question is asked.
                        LoadReports(false);

                        var result = MessageBox.Show("Do you want to create selected report in new sheet?", "Report", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                        var bw = new BackgroundWorker();
                        // Yes renders into a new sheet. No renders into the active sheet, whose
                        // cells RenderReport clears first.
                        var workSheet = result == DialogResult.Yes ? Globals.ThisAddIn.Application.Sheets.Add() as Excel.Worksheet : Globals.ThisAddIn.Application.ActiveSheet;
                        bw.DoWork += (_, args2) =>
                        {
                            LoadReport(webForm.ExternalReportId.Value, workSheet);
                        };
                        bw.RunWorkerAsync();
                    }
                    catch
                    {
                        // ignored
                    }
                };
                webForm.CreateReport(accountId.Value);
                webForm.ShowDialog();
            }
        }

        /// <summary>
        /// Reloads the report list on a background task. Because appLoading is false, any error is
        /// reported in a message box.
        /// </summary>
        private void synchronizeBtn_Click(object sender, RibbonControlEventArgs e)
        {
            Task.Factory.StartNew(() =>
            {
                LoadReports(false);
            });
        }

        /// <summary>
        /// Rebuilds both drop-downs for the account selected in the gallery, or for a null account
        /// when nothing is selected. For non-admins the gallery is never filled.
        /// </summary>
        private void LoadReports(bool appLoading = false)
        {
            try
            {
                openDropDown.Items.Clear();
                editDropDown.Items.Clear();

                openDropDown.Enabled = false;
                editDropDown.Enabled = false;

                reportGroup.Label = "Loading reports list... ";

                // The gallery Tag is an int; it goes through a string and back through
                // StringsHelper.ToNullableInt.
                var accountId = accountGallery?.SelectedItem?.Tag?.ToString();
                var reports = DataService.GetReportList(accountId == null ? null : StringsHelper.ToNullableInt(accountId));

                reportGroup.Label = DefaultDataGroupLabel;

                // The ribbon is switched to signed-in even when the list comes back empty; the two
                // drop-downs are then disabled again just below.
                SetAccountAuthorized();

                if (reports?.Any() != true)
                {
                    openDropDown.Enabled = false;
                    editDropDown.Enabled = false;
                    return;
                }

                // Each drop-down starts with a blank item that has no Tag. Both selection handlers
                // ignore this item.
                var openEmpty = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                openDropDown.Items.Add(openEmpty);

                var editEmpty = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                editDropDown.Items.Add(editEmpty);

                foreach (var report in reports)
                {
                    var openDropDownItem = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                    openDropDownItem.Label = report.Title;
                    openDropDownItem.Tag = report.Id;
                    openDropDown.Items.Add(openDropDownItem);

                    var editDropDownItem = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                    editDropDownItem.Label = report.Title;
                    editDropDownItem.Tag = report.Id;
                    editDropDown.Items.Add(editDropDownItem);
                }

                openDropDown.SelectedItem = null;
                editDropDown.SelectedItem = null;
            }
            catch (Exception exc)
            {
                // Any failure signs the user out. The error message is shown only when this was
                // not called during start-up.
                Logout();

                if (!appLoading)
                    MessageBox.Show(exc.Message, "Error getting reports", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fetches one report with Excel showing a wait cursor and set non-interactive, then
        /// restores both before rendering. A null report renders nothing. Refresh calls pass
        /// updateReportName false so the sheet keeps its current name.
        /// </summary>
        private void LoadReport(int id, Excel.Worksheet worksheet, bool updateReportName = true)
        {
            try
            {
                reportGroup.Label = "Loading report... ";
                Globals.ThisAddIn.Application.ActiveSheet.Application.Cursor = Excel.XlMousePointer.xlWait;

                Globals.ThisAddIn.Application.Interactive = false;
                var report = DataService.GetReport(id);
                reportGroup.Label = DefaultDataGroupLabel;

                Globals.ThisAddIn.Application.ActiveSheet.Application.Cursor = Excel.XlMousePointer.xlDefault;
                Globals.ThisAddIn.Application.Interactive = true;
                if (report == null) return;

                RenderReport(id, report, worksheet, updateReportName);
            }
            catch (Exception ex)
            {
                // The cursor, interactivity and label are restored before Logout so Excel is
                // usable again. A failed fetch therefore signs the user out and shows the error.
                reportGroup.Label = DefaultDataGroupLabel;
                Globals.ThisAddIn.Application.ActiveSheet.Application.Cursor = Excel.XlMousePointer.xlDefault;
                Globals.ThisAddIn.Application.Interactive = true;
                Logout();
                MessageBox.Show(ex.Message, "Error loading report", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes a fetched report into the given worksheet. If the worksheet or the model is null,
        /// the sheet is left untouched.
        /// </summary>
        private void RenderReport(int reportId, BLL.Models.ReportViewModel model, Excel.Worksheet worksheet, bool updateReportName)
        {
            if (worksheet == null || model == null) return;

            // Deletes any earlier ReportId property so that the sheet ends up carrying only the
            // new id, which the refresh gallery reads later.
            foreach (Excel.CustomProperty prop in worksheet.CustomProperties)
            {
                if (prop.Name != "ReportId") continue;
                prop.Delete();
                break;
            }
            worksheet.CustomProperties.Add("ReportId", reportId);
            // The whole sheet is cleared, so any data already on the sheet is replaced by the
            // report.
            worksheet.Cells.Clear();
            // On first render the report takes a unique sheet name. On refresh it takes the
            // sheet's current name instead.
            model.Name = updateReportName ? GetSheetName(model.Name, worksheet) : worksheet.Name;
            try
            {
                reportGroup.Label = "Rendering report... ";
                worksheet.Application.Cursor = Excel.XlMousePointer.xlWait;
                Globals.ThisAddIn.Application.Interactive = false;

                // SheetService does the actual cell writing. The code around this call only
                // manages the cursor, interactivity and status label.
                var sheetService = new SheetService();
                sheetService.RenderReport(worksheet, model);


                reportGroup.Label = DefaultDataGroupLabel;

                worksheet.Application.Cursor = Excel.XlMousePointer.xlDefault;
                Globals.ThisAddIn.Application.Interactive = true;
            }
            catch (Exception ex)
            {
                // Unlike LoadReport, a rendering failure restores Excel and shows the error but
                // does not sign the user out.
                reportGroup.Label = DefaultDataGroupLabel;

                worksheet.Application.Cursor = Excel.XlMousePointer.xlDefault;
                Globals.ThisAddIn.Application.Interactive = true;
                MessageBox.Show(ex.Message, "Error rendering report", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Tries the name, then "name (1)", "name (2)" and so on, against the names of every other
        /// worksheet. For example, with sheets "Sales" and "Sales (1)" this returns "Sales (2)".
        /// After the base name and "(1)" to "(98)" have all been taken, it returns an empty string.
        /// </summary>
        private static string GetSheetName(string name, Excel.Worksheet worksheet)
        {
            var counter = 1;
            var maxTry = 100;
            var result = name;
            while (true)
            {
                if (counter == maxTry) return string.Empty;

                // The target sheet is excluded so its own current name never counts as a clash.
                // The names are read again on each pass.
                var names = Globals.ThisAddIn.Application.Worksheets.Cast<Excel.Worksheet>().Where(ws => ws != worksheet).Select(ws => ws.Name).ToList();
                if (!names.Contains(result)) return result;

                result = $"{name} ({counter})";
                counter++;
            }
        }

        /// <summary>
        /// Gallery index 0 is "Refresh" and index 1 is "Refresh All", following the item order in
        /// InitializeComponent.
        /// </summary>
        private void refreshGallery_Click(object sender, RibbonControlEventArgs e)
        {
            switch (refreshGallery.SelectedItemIndex)
            {
                case 0: // refresh active sheet
                    // Only the first ReportId property on the active sheet is used; its value is
                    // re-fetched into the same sheet. A sheet without this property does nothing.
                    foreach (var prop in Globals.ThisAddIn.Application.ActiveSheet.CustomProperties)
                    {
                        if (prop.Name != "ReportId") continue;

                        var sheet = Globals.ThisAddIn.Application.ActiveSheet;
                        var bw = new BackgroundWorker();
                        bw.DoWork += (_, args) =>
                        {
                            LoadReport(int.Parse(prop.value), sheet, false);
                        };
                        bw.RunWorkerAsync();
                        return;
                    }

                    break;

                case 1: // refresh all (for all open sheets)
                    // Every worksheet that carries a ReportId gets one queued worker, built in
                    // this pass and started in the next.
                    _workers.Clear();
                    // Every worksheet that carries a ReportId property gets one worker. The worker is
                    // only queued here and started later, in a second pass.
                    foreach (Excel.Worksheet sheet in Globals.ThisAddIn.Application.Worksheets)
                    foreach (dynamic prop in sheet.CustomProperties)
                    {
                        if (prop.Name != "ReportId") continue;

                        var bw = new BackgroundWorker();
                        bw.DoWork += (_, args) =>
                        {
                            LoadReport(int.Parse(prop.value), sheet, false);
                        };
                        _workers.Add(bw);
                    }

                    // Workers run one at a time: each one is started and then Windows messages are
                    // pumped until it finishes, so sheets refresh in order while the UI keeps
                    // processing events.
                    foreach (var bw in _workers)
                    {
                        bw.RunWorkerAsync();
                        while (bw.IsBusy) Application.DoEvents();
                    }
                    break;

                default: // unsupported action
                    MessageBox.Show("Unsupported refresh type", string.Empty,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        private void aboutBtn_Click(object sender, RibbonControlEventArgs e)
        {
            // Opens SettingsService.DownloadUrl through the shell's default handler.
            Process.Start(SettingsService.DownloadUrl);
        }

        private void helpBtn_Click(object sender, RibbonControlEventArgs e)
        {
            new HelpForm().ShowDialog();
        }

        private void accountGallery_Click(object sender, RibbonControlEventArgs e)
        {
            // Gallery labels have the form "FullName (Email)", so the text before " (" is the
            // name; "Jo Doe (mail)" gives "Jo Doe". It then reloads the reports for the selected
            // account.
            adminGroup.Label = accountGallery.SelectedItem.Label.Substring(0, accountGallery.SelectedItem.Label.IndexOf(" ("));
            Task.Factory.StartNew(() =>
            {
                LoadReports(false);
            });
        }

        /// <summary>
        /// Runs only for admins. It rebuilds the account gallery and preselects the account whose
        /// email matches the token's Eml, which also names the admin group.
        /// </summary>
        private void LoadAccounts(bool appLoading = false)
        {
            try
            {
                if (!IsAdmin()) return;

                accountGallery.Items.Clear();

                var accounts = DataService.GetAccountList();
                if (accounts?.Any() != true) return;

                foreach (var account in accounts)
                {
                    var accountItem = Globals.Factory.GetRibbonFactory().CreateRibbonDropDownItem();
                    accountItem.Label = $"{account.FullName} ({account.Email})";
                    accountItem.Tag = account.Id;
                    accountGallery.Items.Add(accountItem);

                    if (DataService.DataModel?.JwtModel?.Eml == account.Email)
                    {
                        accountGallery.SelectedItem = accountItem;
                        adminGroup.Label = $"{account.FullName}";
                    }
                }
            }
            catch (Exception exc)
            {
                Logout();

                if (!appLoading)
                    MessageBox.Show(exc.Message, "Error while loading accounts", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns false when there is no data model or no token yet.
        /// </summary>
        private bool IsAdmin()
        {
            // "Admin" here means the token carries the TellazoUser flag.
            return DataService.DataModel?.JwtModel?.Prn.HasFlag(PermissionType.TellazoUser) == true;
        }

        /// <summary>
        /// Container that holds designer components such as timer1; Dispose releases it.
        /// </summary>
        private IContainer components = null;

        private RibbonTab tellazoTab;
        internal RibbonGroup refreshDataGroup;
        internal RibbonGroup reportGroup;
        internal RibbonGroup sharingGroup;
        internal RibbonGroup authorizationGroup;
        private Timer timer1;
        internal RibbonGroup adminGroup;
        internal RibbonDropDown openDropDown;
        internal RibbonDropDown editDropDown;
        internal RibbonButton signInBtn;
        internal RibbonButton signOutBtn;
        internal RibbonButton createReportBtn;
        internal RibbonButton synchronizeBtn;
        internal RibbonButton helpBtn;
        internal RibbonButton aboutBtn;
        internal RibbonGallery accountGallery;
        internal RibbonGallery refreshGallery;

        /// <summary>
        /// RibbonBase needs the add-in's ribbon factory, which is also used to create every control
        /// in InitializeComponent.
        /// </summary>
        public TellazoRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. The ribbon starts signed out: Sign Out and the admin group are hidden,
        /// and Refresh, Create and Synchronize are disabled. RibbonType ties this ribbon to Excel
        /// workbook windows.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            RibbonDropDownItem refreshItem = this.Factory.CreateRibbonDropDownItem();
            RibbonDropDownItem refreshAllItem = this.Factory.CreateRibbonDropDownItem();
            this.tellazoTab = this.Factory.CreateRibbonTab();
            this.authorizationGroup = this.Factory.CreateRibbonGroup();
            this.signInBtn = this.Factory.CreateRibbonButton();
            this.signOutBtn = this.Factory.CreateRibbonButton();
            this.adminGroup = this.Factory.CreateRibbonGroup();
            this.accountGallery = this.Factory.CreateRibbonGallery();
            this.refreshDataGroup = this.Factory.CreateRibbonGroup();
            this.refreshGallery = this.Factory.CreateRibbonGallery();
            this.reportGroup = this.Factory.CreateRibbonGroup();
            this.openDropDown = this.Factory.CreateRibbonDropDown();
            this.editDropDown = this.Factory.CreateRibbonDropDown();
            this.createReportBtn = this.Factory.CreateRibbonButton();
            this.synchronizeBtn = this.Factory.CreateRibbonButton();
            this.sharingGroup = this.Factory.CreateRibbonGroup();
            this.helpBtn = this.Factory.CreateRibbonButton();
            this.aboutBtn = this.Factory.CreateRibbonButton();
            this.timer1 = new Timer(this.components);
            this.tellazoTab.SuspendLayout();
            this.authorizationGroup.SuspendLayout();
            this.adminGroup.SuspendLayout();
            this.refreshDataGroup.SuspendLayout();
            this.reportGroup.SuspendLayout();
            this.sharingGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // tellazoTab
            // 
            this.tellazoTab.Groups.Add(this.authorizationGroup);
            this.tellazoTab.Groups.Add(this.adminGroup);
            this.tellazoTab.Groups.Add(this.refreshDataGroup);
            this.tellazoTab.Groups.Add(this.reportGroup);
            this.tellazoTab.Groups.Add(this.sharingGroup);
            this.tellazoTab.Label = "TELLAZO";
            this.tellazoTab.Name = "tellazoTab";
            // 
            // authorizationGroup
            // 
            this.authorizationGroup.Items.Add(this.signInBtn);
            this.authorizationGroup.Items.Add(this.signOutBtn);
            this.authorizationGroup.Name = "authorizationGroup";
            // 
            // signInBtn
            // 
            this.signInBtn.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.signInBtn.Image = Properties.Resources._lock;
            this.signInBtn.Label = "Sign\u00A0In";
            this.signInBtn.Name = "signInBtn";
            this.signInBtn.ShowImage = true;
            this.signInBtn.Click += new RibbonControlEventHandler(this.signInBtn_Click);
            // 
            // signOutBtn
            // 
            this.signOutBtn.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.signOutBtn.Image = Properties.Resources.unlock;
            this.signOutBtn.Label = "Sign\u00A0Out";
            this.signOutBtn.Name = "signOutBtn";
            this.signOutBtn.OfficeImageId = "Unlock";
            this.signOutBtn.ShowImage = true;
            this.signOutBtn.Visible = false;
            this.signOutBtn.Click += new RibbonControlEventHandler(this.signOutBtn_Click);
            // 
            // adminGroup
            // 
            this.adminGroup.Items.Add(this.accountGallery);
            this.adminGroup.Name = "adminGroup";
            this.adminGroup.Visible = false;
            // 
            // accountGallery
            // 
            this.accountGallery.ColumnCount = 1;
            this.accountGallery.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.accountGallery.Label = "Accounts";
            this.accountGallery.Name = "accountGallery";
            this.accountGallery.OfficeImageId = "GroupAssignments";
            this.accountGallery.ShowImage = true;
            this.accountGallery.ShowItemImage = false;
            this.accountGallery.Click += new RibbonControlEventHandler(this.accountGallery_Click);
            // 
            // refreshDataGroup
            // 
            this.refreshDataGroup.Items.Add(this.refreshGallery);
            this.refreshDataGroup.Name = "refreshDataGroup";
            // 
            // refreshGallery
            // 
            this.refreshGallery.ColumnCount = 1;
            this.refreshGallery.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.refreshGallery.Enabled = false;
            refreshItem.Label = "Refresh";
            refreshAllItem.Label = "Refresh All";
            this.refreshGallery.Items.Add(refreshItem);
            this.refreshGallery.Items.Add(refreshAllItem);
            this.refreshGallery.Label = "Refresh";
            this.refreshGallery.Name = "refreshGallery";
            this.refreshGallery.OfficeImageId = "RecurrenceEdit";
            this.refreshGallery.ShowImage = true;
            this.refreshGallery.ShowItemImage = false;
            this.refreshGallery.Click += new RibbonControlEventHandler(this.refreshGallery_Click);
            // 
            // reportGroup
            // 
            this.reportGroup.Items.Add(this.openDropDown);
            this.reportGroup.Items.Add(this.editDropDown);
            this.reportGroup.Items.Add(this.createReportBtn);
            this.reportGroup.Items.Add(this.synchronizeBtn);
            this.reportGroup.Label = DefaultDataGroupLabel;
            this.reportGroup.Name = "reportGroup";
            // 
            // openDropDown
            // 
            this.openDropDown.Label = "Open";
            this.openDropDown.Name = "openDropDown";
            this.openDropDown.OfficeImageId = "OpenFolder";
            this.openDropDown.ShowImage = true;
            this.openDropDown.SelectionChanged += new RibbonControlEventHandler(this.openDropDown_SelectionChanged);
            // 
            // editDropDown
            // 
            this.editDropDown.Label = "Edit   ";
            this.editDropDown.Name = "editDropDown";
            this.editDropDown.OfficeImageId = "EditItem";
            this.editDropDown.ShowImage = true;
            this.editDropDown.SelectionChanged += new RibbonControlEventHandler(this.editDropDown_SelectionChanged);
            // 
            // createReportBtn
            // 
            this.createReportBtn.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.createReportBtn.Enabled = false;
            this.createReportBtn.Label = "Create";
            this.createReportBtn.Name = "createReportBtn";
            this.createReportBtn.OfficeImageId = "CreateNewDrawing";
            this.createReportBtn.ShowImage = true;
            this.createReportBtn.Click += new RibbonControlEventHandler(this.createReportBtn_Click);
            // 
            // synchronizeBtn
            // 
            this.synchronizeBtn.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.synchronizeBtn.Enabled = false;
            this.synchronizeBtn.Label = "Synchronize";
            this.synchronizeBtn.Name = "synchronizeBtn";
            this.synchronizeBtn.OfficeImageId = "RecurrenceEdit";
            this.synchronizeBtn.ShowImage = true;
            this.synchronizeBtn.Click += new RibbonControlEventHandler(this.synchronizeBtn_Click);
            // 
            // sharingGroup
            // 
            this.sharingGroup.Items.Add(this.helpBtn);
            this.sharingGroup.Items.Add(this.aboutBtn);
            this.sharingGroup.Label = "Tellazo";
            this.sharingGroup.Name = "sharingGroup";
            // 
            // helpBtn
            // 
            this.helpBtn.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.helpBtn.Label = "Help";
            this.helpBtn.Name = "helpBtn";
            this.helpBtn.OfficeImageId = "Help";
            this.helpBtn.ShowImage = true;
            this.helpBtn.Click += new RibbonControlEventHandler(this.helpBtn_Click);
            // 
            // aboutBtn
            // 
            this.aboutBtn.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.aboutBtn.Image = Properties.Resources.Q_logo;
            this.aboutBtn.Label = "About";
            this.aboutBtn.Name = "aboutBtn";
            this.aboutBtn.ShowImage = true;
            this.aboutBtn.Click += new RibbonControlEventHandler(this.aboutBtn_Click);
            // 
            // TellazoRibbon
            // 
            this.Name = "TellazoRibbon";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tellazoTab);
            this.Load += new RibbonUIEventHandler(this.TellazoRibbon_Load);
            this.tellazoTab.ResumeLayout(false);
            this.tellazoTab.PerformLayout();
            this.authorizationGroup.ResumeLayout(false);
            this.authorizationGroup.PerformLayout();
            this.adminGroup.ResumeLayout(false);
            this.adminGroup.PerformLayout();
            this.refreshDataGroup.ResumeLayout(false);
            this.refreshDataGroup.PerformLayout();
            this.reportGroup.ResumeLayout(false);
            this.reportGroup.PerformLayout();
            this.sharingGroup.ResumeLayout(false);
            this.sharingGroup.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
