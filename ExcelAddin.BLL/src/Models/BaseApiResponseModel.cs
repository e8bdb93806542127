/*
 * Wraps a reply whose payload, of any type, sits under Data.
 */
namespace ExcelAddin.BLL.Models
{
    public class BaseApiResponseModel<T>
    {
        public T Data { get; set; }
    }
}
