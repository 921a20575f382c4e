namespace ObvaTia.Models
{
    /// <summary>
    /// Reply to SendOTPAsync; the caller reads nothing from it.
    /// </summary>
    public class Otp
    {
    }
}
