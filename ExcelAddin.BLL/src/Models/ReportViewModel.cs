/*
 * A report to show: name, column titles and rows of values.
 */
namespace ExcelAddin.BLL.Models
{
    public class ReportViewModel
    {
        public string Name { get; set; }
        public string[] Columns { get; set; }
        public object[][] Rows { get; set; }
    }
}
