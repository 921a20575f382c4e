namespace ObvaTia.Models
{
    /// <summary>
    /// The company's contact, bank and payment settings, and the yearly rate new plans get.
    /// </summary>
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
        /// <summary>
        /// Percent per year; null when the company gave none.
        /// </summary>
        public decimal? YearlyInterestRate { get; set; }
        public string AccountName { get; set; }
        public string AccountNumber { get; set; }
        public string BankBranch { get; set; }
        public string BankIFSC { get; set; }
        public string BankMICR { get; set; }
        public string BankName { get; set; }
        public string Gpay_id { get; set; }
        public string Gpay_mc { get; set; }
    }
}
