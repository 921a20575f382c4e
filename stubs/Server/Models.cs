// Stands in for ObvaTia's backend: the records it keeps in memory and the request bodies the app sends.
using System.Text.Json.Serialization;

namespace Stubs.Server
{
    public class Client
    {
        public string _id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string Gender { get; set; }
        public DateTime DOB { get; set; } = DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
        public string NomineeName { get; set; }
        public string NomineeRelationship { get; set; }
        public string NomineeAadharCard { get; set; }
        public string AccountStatus { get; set; } = "Pending KYC";
        public bool IsAdmin { get; set; }
        public int ClientCode { get; set; }
        public int ReferredBy { get; set; }
        public BankAccount BankAccount { get; set; } = new BankAccount();
        public List<Investment> Investments { get; set; } = new List<Investment>();
        public List<Referral> Referrals { get; set; } = new List<Referral>();
        public List<Document> Documents { get; set; } = new List<Document>();
        public string UpdatedBy { get; set; }
        public DateTime UpdatedOn { get; set; }
        public string ProfileName => string.IsNullOrWhiteSpace(Name) ? Email : Name.Trim().Split(' ')[0];
        [JsonIgnore]
        public string PasswordHash { get; set; }
    }

    public class BankAccount
    {
        public string AccountHolderName { get; set; }
        public string AccountNumber { get; set; }
        public string BankName { get; set; }
        public string IfscCode { get; set; }
    }

    public class Document
    {
        public string _id { get; set; }
        public string Type { get; set; }
        public string Number { get; set; }
        public string Path { get; set; }
        public string Format { get; set; }
        public bool Uploaded => Content != null;
        [JsonIgnore]
        public byte[] Content { get; set; }
    }

    public class Investment
    {
        public string _id { get; set; }
        public string Name { get; set; }
        public string InvestmentPlan { get; set; }
        public int InvestmentPeriod { get; set; }
        public DateTime InvestmentDate { get; set; }
        public decimal DepositAmount { get; set; }
        public decimal YearlyInterestRate { get; set; }
        public string WithdrawalSchedule { get; set; }
        public string NomineeName { get; set; }
        public string Status { get; set; }
        public List<Deposit> Deposits { get; set; } = new List<Deposit>();
        public List<Withdrawal> Withdrawals { get; set; } = new List<Withdrawal>();
        public int PaidDeposits => Deposits.Count(d => d.Status == "Paid");
        public int PendingDeposits => Deposits.Count(d => d.Status != "Paid");
        public int NumberOfDeposits => Deposits.Count;
        public string UpdatedBy { get; set; }
        public DateTime UpdatedOn { get; set; }
    }

    public class Deposit
    {
        public string _id { get; set; }
        public decimal Amount { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime? DepositDate { get; set; }
        public string DepositMode { get; set; }
        public string Reference { get; set; }
        public string Payment_id { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public bool Paid => Status == "Paid";
        public string DepositBy { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime UpdatedOn { get; set; }
    }

    public class Withdrawal
    {
        public string _id { get; set; }
        public decimal Amount { get; set; }
        public string Status { get; set; }
        public string WithdrawalFor { get; set; }
        public string WithdrawalMode { get; set; }
        public string Reference { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime UpdatedOn { get; set; }
    }

    public class Referral
    {
        public string _id { get; set; }
        public string Client_id { get; set; }
        public string ClientCode { get; set; }
        public string Name { get; set; }
        public Withdrawal Withdrawal { get; set; }
        public DateTime UpdatedOn { get; set; }
    }

    public class Company
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Landline { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PinCode { get; set; }
        public decimal? YearlyInterestRate { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public string BankBranch { get; set; }
        public string BankIFSC { get; set; }
        public string BankMICR { get; set; }
        public string BankName { get; set; }
        public string Gpay_id { get; set; }
        public string Gpay_mc { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime? UpdatedOn { get; set; }
    }

    public class Order
    {
        public string Id { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public string Status { get; set; }
        public string Client_id { get; set; }
        public DateTime CreatedOn { get; set; }
    }

    /// <summary>
    /// The account and profile bodies, by the names RestService writes; each endpoint reads its own fields.
    /// </summary>
    public class ClientRequest
    {
        public string name { get; set; }
        public string email { get; set; }
        public string password { get; set; }
        public string confirmPassword { get; set; }
        public string otp { get; set; }
        public string address { get; set; }
        public string dob { get; set; }
        public string nomineeName { get; set; }
        public string nomineeRelationship { get; set; }
        public string nomineeAadharCard { get; set; }
        public string gender { get; set; }
        public string accountStatus { get; set; }
        public string phone { get; set; }
        public int? referredBy { get; set; }
    }

    public class InvestmentRequest
    {
        public decimal? depositAmount { get; set; }
        public string investmentPlan { get; set; }
        public int? investmentPeriod { get; set; }
        public string nomineeName { get; set; }
        public DateTime? investmentDate { get; set; }
        public decimal? yearlyInterestRate { get; set; }
        public string withdrawalSchedule { get; set; }
        public string status { get; set; }
        public List<PaymentRequest> deposits { get; set; }
    }

    /// <summary>
    /// The deposit, withdrawal, referral benefit and payment order bodies.
    /// </summary>
    public class PaymentRequest
    {
        public decimal? amount { get; set; }
        public DateTime? dueDate { get; set; }
        public DateTime? depositDate { get; set; }
        public string depositMode { get; set; }
        public string status { get; set; }
        public string reference { get; set; }
        public string payment_id { get; set; }
        public string action { get; set; }
        public string investmentStatus { get; set; }
        public string withdrawalFor { get; set; }
        public string withdrawalMode { get; set; }
        public string withdrawalStatus { get; set; }
    }
}
