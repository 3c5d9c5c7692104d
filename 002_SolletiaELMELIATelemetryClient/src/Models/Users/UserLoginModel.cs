/*
 * Holds the email and password for a login request.
 */
namespace Solletia.ELMELIA.TelemetryClient.Models.Users
{
    public class UserLoginModel
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }
}
