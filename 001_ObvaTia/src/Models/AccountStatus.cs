/*
 * Holds the two account status strings, whose values include a space in "Pending KYC".
 */
namespace ObvaTia.Models
{
    public static class AccountStatus
    {
        public const string PendingKYC = "Pending KYC";
        public const string Active = "Active";
    }
}
