/*
 * Holds deposit status names as string constants, each value equal to its field name.
 */
namespace ObvaTia.Models
{
    public static class DepositStatus
    {
        public const string Requested = "Requested";
        public const string Paid = "Paid";
        public const string Due = "Due";
        public const string Rejected = "Rejected";
    }
}
