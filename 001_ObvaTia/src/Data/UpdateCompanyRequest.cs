/*
 * Holds all the company settings in one request: contact details, bank account, payment ids and
 * the yearly rate, stamped with who changed them and when.
 */
using System;

namespace ObvaTia.Data
{
    /// <summary>
    /// Body for UpdateCompany.
    /// </summary>
    public class UpdateCompanyRequest
    {
        public string name { get; set; }
        public string email { get; set; }
        public string phone { get; set; }
        public string landline { get; set; }
        public string address { get; set; }
        public string city { get; set; }
        public string state { get; set; }
        public string pinCode { get; set; }
        /// <summary>
        /// Nullable, matching Company.YearlyInterestRate, which is null when the company gave none.
        /// </summary>
        public decimal? yearlyInterestRate { get; set; }
        public string accountName { get; set; }
        public string accountNumber { get; set; }
        public string bankBranch { get; set; }
        public string bankIFSC { get; set; }
        public string bankMICR { get; set; }
        public string bankName { get; set; }
        public string gpay_id { get; set; }
        public string gpay_mc { get; set; }
        public string updatedBy { get; set; }
        public DateTime updatedOn { get; set; }
    }
}
