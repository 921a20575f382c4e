/*
 * Holds document type labels whose values differ from field names, for example Pan holds "PAN
 * Card".
 */
namespace ObvaTia.Models
{
    public static class DocumentType
    {
        public const string Profile = "Profile Pic";
        public const string Pan = "PAN Card";
        public const string Aadhar = "Aadhar Card";
        public const string BankAccount = "Bank Account";
    }
}
