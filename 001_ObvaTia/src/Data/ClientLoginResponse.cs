/*
 * Login reply; ClientLoginAsync stores both its token and its client as the session.
 */
using ObvaTia.Models;

namespace ObvaTia.Data
{
    public class ClientLoginResponse
    {
        public string Token { get; set; }
        public Client Client { get; set; }
    }
}
