using System;
using System.Collections.Generic;

namespace ObvaTia.Models
{
    /// <summary>
    /// A user as the server returns it, the signed-in one or any in the admin lists.
    /// </summary>
    public class Client
    {
        public string _id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// MinValue until a date of birth is entered.
        /// </summary>
        public DateTime DOB { get; set; }
        public string NomineeName { get; set; }
        public string NomineeRelationship { get; set; }
        public string NomineeAadharCard { get; set; }
        public string AccountStatus { get; set; }
        public string ProfileName { get; set; }
        public bool IsAdmin { get; set; }
        public int ClientCode { get; set; }
        /// <summary>
        /// The referrer's ClientCode; 0 means none.
        /// </summary>
        public int ReferredBy { get; set; }
        public DateTime UpdatedOn { get; set; }
        public BankAccount BankAccount { get; set; }
        public List<Investment> Investments { get; set; }
        public List<Document> Documents { get; set; }
        public List<Referral> Referrals { get; set; }
    }

    public class BankAccount
    {
        public string AccountHolderName { get; set; }
        public string AccountNumber { get; set; }
        public string BankName { get; set; }
        public string IfscCode { get; set; }
    }
}
