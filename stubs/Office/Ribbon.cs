// Stands in for the VSTO runtime's ribbon types (Microsoft.Office.Tools.Ribbon), which can't be
// had here: the members TellazoRibbon uses, and one Perform... member for each event that Office
// raises, for the host to call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Microsoft.Office.Core
{
    public enum RibbonControlSize
    {
        RibbonControlSizeRegular = 0,
        RibbonControlSizeLarge = 1
    }
}

namespace Microsoft.Office.Tools.Excel
{
    public class ApplicationFactory
    {
        private readonly Ribbon.RibbonFactory _ribbonFactory = new Ribbon.RibbonFactory();

        public Ribbon.RibbonFactory GetRibbonFactory()
        {
            return _ribbonFactory;
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    using Microsoft.Office.Core;

    public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);

    public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);

    public class RibbonControlEventArgs : EventArgs
    {
    }

    public class RibbonUIEventArgs : EventArgs
    {
    }

    public class RibbonFactory
    {
        public RibbonTab CreateRibbonTab() => new RibbonTab();

        public RibbonGroup CreateRibbonGroup() => new RibbonGroup();

        public RibbonButton CreateRibbonButton() => new RibbonButton();

        public RibbonGallery CreateRibbonGallery() => new RibbonGallery();

        public RibbonDropDown CreateRibbonDropDown() => new RibbonDropDown();

        public RibbonDropDownItem CreateRibbonDropDownItem() => new RibbonDropDownItem();
    }

    public class RibbonComponent : Component
    {
        public string Name { get; set; }

        public string Label { get; set; }

        public bool Visible { get; set; } = true;

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void PerformLayout()
        {
        }
    }

    public class RibbonBase : RibbonComponent
    {
        public RibbonBase(RibbonFactory factory)
        {
            Factory = factory;
        }

        public RibbonFactory Factory { get; }

        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();

        public string RibbonType { get; set; }

        public event RibbonUIEventHandler Load;

        public void PerformLoad() => Load?.Invoke(this, new RibbonUIEventArgs());
    }

    public class RibbonTab : RibbonComponent
    {
        public List<RibbonGroup> Groups { get; } = new List<RibbonGroup>();
    }

    public class RibbonGroup : RibbonComponent
    {
        public List<RibbonControl> Items { get; } = new List<RibbonControl>();
    }

    public class RibbonControl : RibbonComponent
    {
        public bool Enabled { get; set; } = true;

        public RibbonControlSize ControlSize { get; set; }

        public string OfficeImageId { get; set; }

        public bool ShowImage { get; set; }

        public Image Image { get; set; }

        public event RibbonControlEventHandler Click;

        public void PerformClick() => Click?.Invoke(this, new RibbonControlEventArgs());
    }

    public class RibbonButton : RibbonControl
    {
    }

    public class RibbonDropDown : RibbonControl
    {
        public List<RibbonDropDownItem> Items { get; } = new List<RibbonDropDownItem>();

        public RibbonDropDownItem SelectedItem { get; set; }

        public event RibbonControlEventHandler SelectionChanged;

        public void PerformSelectionChanged() => SelectionChanged?.Invoke(this, new RibbonControlEventArgs());
    }

    /// <summary>Office raises Click, not SelectionChanged, when a gallery item is picked.</summary>
    public class RibbonGallery : RibbonDropDown
    {
        public int ColumnCount { get; set; }

        public bool ShowItemImage { get; set; }

        /// <summary>
        /// This index is read-only here and worked out from SelectedItem, and the gallery derives
        /// from RibbonDropDown. In VSTO, RibbonGallery is not a RibbonDropDown, and its
        /// SelectedItemIndex can also be set.
        /// </summary>
        public int SelectedItemIndex => Items.IndexOf(SelectedItem);
    }

    public class RibbonDropDownItem
    {
        public string Label { get; set; }

        public object Tag { get; set; }
    }
}
