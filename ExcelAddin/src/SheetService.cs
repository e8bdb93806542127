namespace ExcelAddin
{
    using Excel = Microsoft.Office.Interop.Excel;
    using BLL.Models;

    public class SheetService
    {
        /// <summary>
        /// Names the sheet after the report, writes the column titles into row 1 and each row of
        /// the report below it.
        /// </summary>
        public void RenderReport(Excel.Worksheet worksheet, ReportViewModel model)
        {
            worksheet.Name = model.Name;
            for (var column = 0; column < model.Columns.Length; column++)
            {
                worksheet.Cells[1, column + 1] = model.Columns[column];
            }

            for (var row = 0; row < model.Rows.Length; row++)
            {
                for (var column = 0; column < model.Rows[row].Length; column++)
                {
                    worksheet.Cells[row + 2, column + 1] = model.Rows[row][column];
                }
            }
        }
    }
}
