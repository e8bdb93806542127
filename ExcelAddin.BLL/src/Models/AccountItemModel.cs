/*
 * Holds an account's id, full name and email address.
 */
namespace ExcelAddin.BLL.Models
{
    public class AccountItemModel
    {
        public int Id { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
    }
}
