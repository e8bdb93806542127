namespace ExcelAddin
{
    using Excel = Microsoft.Office.Interop.Excel;
    using Microsoft.Office.Tools.Excel;
    using Microsoft.Office.Tools.Ribbon;

    /// <summary>
    /// The class the host calls when it loads the add-in: it keeps Excel's Application and the
    /// factory in Globals, then creates the add-in's ribbons.
    /// </summary>
    public class ThisAddIn
    {
        public ThisAddIn(Excel.Application application, ApplicationFactory factory)
        {
            Application = application;
            Globals.ThisAddIn = this;
            Globals.Factory = factory;
        }

        public Excel.Application Application { get; }

        public RibbonBase[] CreateRibbonObjects()
        {
            return new RibbonBase[] { new TellazoRibbon() };
        }
    }

    internal static class Globals
    {
        public static ThisAddIn ThisAddIn { get; set; }

        public static ApplicationFactory Factory { get; set; }
    }
}
