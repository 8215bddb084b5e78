/*
 * Email and password pair, stored as JSON in the user file.
 */
namespace Alravio.Revit.Models
{
    public class UserCredentials
    {
        public string Email { get; set; }

        public string Password { get; set; }
    }
}
