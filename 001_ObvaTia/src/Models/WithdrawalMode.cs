/*
 * Holds withdrawal modes as string constants, with the same five values as DepositMode.
 */
namespace ObvaTia.Models
{
    public static class WithdrawalMode
    {
        public const string Cash = "Cash";
        public const string Online = "Online";
        public const string GPay = "GPay";
        public const string NEFT = "NEFT";
        public const string Cheque = "Cheque";
    }
}
