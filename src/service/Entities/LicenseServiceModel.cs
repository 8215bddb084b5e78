/*
 * Plain data shapes for authentication: a request with email, password and a sign-up flag, and a
 * response with a message, an access token and the license type as text.
 */
namespace alravio.service.Entities
{
    public class AuthenticateUserRequest
    {
        public bool IsSignUp { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }

    }
      

    public class AuthenticateUserResponse
    {
        public string Message { get; set; }
        public string AccessToken { get; set; }
        public string LicenseType { get; set; }
    }

  

  
}
