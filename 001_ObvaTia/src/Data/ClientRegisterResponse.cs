/*
 * Registration reply; RegisterClientAsync stores its token and client just as login does.
 */
using ObvaTia.Models;

namespace ObvaTia.Data
{
    public class ClientRegisterResponse
    {
        public string Token { get; set; }
        public Client Client { get; set; }
    }
}
