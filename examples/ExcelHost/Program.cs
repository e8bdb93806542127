// Does Excel's part, which can't be had here: loads the add-in as Excel does (ThisAddIn and its
// ribbons on the Excel stand-in), raises Load, shows each ribbon group's controls, raising the
// event Office would when one is clicked or picked, and shows the workbook's sheets and cells.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ExcelAddin;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    /// <summary>
    /// Builds a window from the ribbons' tabs, groups and controls. Every 200 ms it copies the
    /// add-in's state into that window: labels, visibility, lists, cursor, sheets and cells. Each
    /// user action goes back to the add-in as a ribbon event through Raise.
    /// </summary>
    public class HostForm : Form
    {
        private readonly Excel.Application _excel;
        /// <summary>
        /// One action per group and per ribbon control, each copying that item's current state onto
        /// its WinForms controls; Sync runs them in the order they were added.
        /// </summary>
        private readonly List<Action> _syncs = new List<Action>();
        private readonly ComboBox _sheets = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly DataGridView _cells = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false };
        private readonly Label _status = new Label { Dock = DockStyle.Bottom, Height = 22 };

        public HostForm(Excel.Application excel, RibbonBase[] ribbons)
        {
            _excel = excel;
            Text = "Book1 - Excel (stand-in)";
            Size = new Size(1200, 700);
            var ribbonBar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            // The tabs of all ribbons are flattened into one bar: a bold label per tab, followed
            // by one GroupBox per group.
            foreach (var tab in ribbons.SelectMany(r => r.Tabs))
            {
                ribbonBar.Controls.Add(new Label { Text = tab.Label, AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
                foreach (var group in tab.Groups)
                {
                    var panel = new FlowLayoutPanel { Location = new Point(4, 18), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                    var box = new GroupBox { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                    box.Controls.Add(panel);
                    ribbonBar.Controls.Add(box);
                    // Controls are built once, here, from the items a group holds at construction;
                    // Sync only updates those controls.
                    panel.Controls.AddRange(group.Items.Select(Show).ToArray());
                    // A group's label and visibility are read on every sync, so the add-in can
                    // change them after construction.
                    _syncs.Add(() =>
                    {
                        box.Text = group.Label;
                        box.Visible = group.Visible;
                    });
                }
            }

            // SelectedIndex -1, or an index past the last sheet, gives null, and the ?? keeps the
            // current active sheet.
            _sheets.SelectedIndexChanged += (sender, args) => _excel.ActiveSheet = _excel.Sheets.Cast<Excel.Worksheet>().ElementAtOrDefault(_sheets.SelectedIndex) ?? _excel.ActiveSheet;
            Controls.AddRange(new Control[] { _cells, _sheets, ribbonBar, _status });
            // A WinForms Timer ticks on the UI thread, so Sync never runs at the same time as a
            // button or list handler.
            new Timer { Interval = 200, Enabled = true }.Tick += (sender, args) => Sync();
            // Load is raised once the window opens, one ribbon after another, each through Raise,
            // so a handler that throws does not stop the ribbons after it.
            Load += (sender, args) => ribbons.ToList().ForEach(ribbon => Raise(ribbon.PerformLoad));
        }

        [STAThread]
        public static void Main()
        {
            var excel = new Excel.Application();
            // ThisAddIn's constructor fills Globals before CreateRibbonObjects runs, so the
            // ribbons are built with Globals already set.
            Application.Run(new HostForm(excel, new ThisAddIn(excel, new ApplicationFactory()).CreateRibbonObjects()));
        }

        /// <summary>A button, or a label over a list for a drop-down or gallery.</summary>
        private Control Show(RibbonControl control)
        {
            // A gallery is also a RibbonDropDown, so it gets the label and list; any other control
            // gets the button.
            var list = control as RibbonDropDown;
            var button = new Button { AutoSize = true, Visible = list == null };
            var label = new Label { AutoSize = true, Visible = list != null };
            var items = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, Visible = list != null };
            var panel = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { button, label, items });
            button.Click += (sender, args) => Raise(control.PerformClick);
            items.SelectionChangeCommitted += (sender, args) =>
            {
                // The combo is filled from list.Items in the same order, so its index maps
                // straight onto the ribbon items.
                list.SelectedItem = list.Items[items.SelectedIndex];
                // Office raises Click for a gallery and SelectionChanged for a drop-down.
                Raise(list is RibbonGallery ? (Action)list.PerformClick : list.PerformSelectionChanged);
            };
            _syncs.Add(() =>
            {
                button.Text = label.Text = control.Label;
                panel.Enabled = control.Enabled;
                panel.Visible = control.Visible;
                // The list is not rebuilt or reselected while it is dropped open, so the user's
                // open choice is not disturbed.
                if (list == null || items.DroppedDown) return;
                // A null item becomes an empty label, so the comparison and AddRange below never
                // see null.
                var labels = list.Items.ToArray().Select(item => item?.Label ?? string.Empty).ToArray();
                // The combo is refilled only when the labels differ; identical labels leave its
                // items and selection untouched.
                if (!labels.SequenceEqual(items.Items.Cast<string>()))
                {
                    items.Items.Clear();
                    items.Items.AddRange(labels);
                }

                // A null or missing SelectedItem gives IndexOf -1, which clears the combo's
                // selection.
                items.SelectedIndex = list.Items.IndexOf(list.SelectedItem);
            });
            return panel;
        }

        /// <summary>Raises an event of the add-in; as in Office, what its handler throws goes no further.</summary>
        private void Raise(Action raise)
        {
            try
            {
                // Cleared first, so the status shows only an error from the latest event.
                _status.Text = string.Empty;
                raise();
            }
            catch (Exception e)
            {
                _status.Text = e.Message;
            }
        }

        private void Sync()
        {
            _syncs.ForEach(sync => sync());
            // Only xlWait shows the wait cursor; every other Excel cursor value shows the default.
            Cursor = _excel.Cursor == Excel.XlMousePointer.xlWait ? Cursors.WaitCursor : Cursors.Default;
            var sheets = _excel.Sheets.Cast<Excel.Worksheet>().ToList();
            var names = sheets.Select(sheet => sheet.Name).ToArray();
            if (!names.SequenceEqual(_sheets.Items.Cast<string>()))
            {
                _sheets.Items.Clear();
                _sheets.Items.AddRange(names);
            }

            Excel.Worksheet active = _excel.ActiveSheet;
            // The sheet selection is not moved while the user has the list open.
            if (!_sheets.DroppedDown) _sheets.SelectedIndex = sheets.IndexOf(active);
            // An empty sheet has ColumnCount 0 and RowCount 0, so the grid shows one empty column
            // and no rows; a value at row 3, column 2 gives 3 rows and 2 columns.
            _cells.ColumnCount = Math.Max(active.Cells.ColumnCount, 1);
            _cells.RowCount = active.Cells.RowCount;
            for (var column = 0; column < _cells.ColumnCount; column++)
            {
                // Column 0 is headed A and column 2 is headed C.
                _cells.Columns[column].HeaderText = ((char)('A' + column)).ToString();
                for (var row = 0; row < _cells.RowCount; row++)
                {
                    var value = active.Cells[row + 1, column + 1];
                    // Only changed cells are written, so unchanged values are not set again on
                    // each tick.
                    if (!Equals(_cells[column, row].Value, value)) _cells[column, row].Value = value;
                }
            }
        }
    }
}
