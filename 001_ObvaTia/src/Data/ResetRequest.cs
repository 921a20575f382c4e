/*
 * Carries an email, its OTP and the new password twice, as the password-reset body.
 */
namespace ObvaTia.Data
{
    /// <summary>
    /// Body for ResetPasswordAsync.
    /// </summary>
    public class ResetRequest
    {
        public string email { get; set; }
        public string otp { get; set; }
        public string password { get; set; }
        public string confirmPassword { get; set; }
    }
}
