/*
 * Holds the reasons for a withdrawal as string constants equal to their field names.
 */
namespace ObvaTia.Models
{
    public static class WithdrawalFor
    {
        public const string Interest = "Interest";
        public const string Referral = "Referral";
        public const string Maturity = "Maturity";
        public const string Cancellation = "Cancellation";
    }
}
