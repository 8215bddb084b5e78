/*
 * Fields shared by service requests: the user's email and a product id.
 */
namespace Alravio.Revit.Api.Entities
{
    public class BaseRequest
    {
        public string Email { get; set; }

        public string ProductId { get; set; }
    }
}
