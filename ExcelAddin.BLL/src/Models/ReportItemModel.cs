/*
 * One report's id and title, as a list entry.
 */
namespace ExcelAddin.BLL.Models
{
    public class ReportItemModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
    }
}
