/*
 * Body for SendOTPAsync, which fills in only email and leaves phone unset.
 */
namespace ObvaTia.Data
{
    public class OtpRequest
    {
        public string email { get; set; }
        public string phone { get; set; }
    }
}
