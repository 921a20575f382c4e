/*
 * Holds withdrawal status strings; unlike DepositStatus, it adds Created and has no Due value.
 */
namespace ObvaTia.Models
{
    public static class WithdrawalStatus
    {
        public const string Created = "Created";
        public const string Requested = "Requested";
        public const string Paid = "Paid";
        public const string Rejected = "Rejected";
    }
}
