/*
 * Carries the email, name and message of a support request.
 */
namespace ExcelAddin.BLL.Models
{
    public class EmailSupportModel
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
    }
}
