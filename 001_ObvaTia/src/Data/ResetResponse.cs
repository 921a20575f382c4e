/*
 * Result text that ResetPasswordAsync returns to its caller unchanged.
 */
namespace ObvaTia.Data
{
    public class ResetResponse
    {
        public string Result { get; set; }
    }
}
