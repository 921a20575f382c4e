/*
 * Email and password that ClientLoginAsync serializes as the JSON login body.
 */
namespace ObvaTia.Data
{
    public class ClientLoginRequest
    {
        public string email { get; set; }
        public string password {get;set;}
    }
}
