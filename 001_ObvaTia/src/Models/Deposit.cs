using System;

namespace ObvaTia.Models
{
    /// <summary>
    /// One instalment of a plan; dates are held in UTC.
    /// </summary>
    public class Deposit
    {
        public string _id { get; set; }
        public decimal Amount { get; set; }
        public DateTime DueDate { get; set; }
        /// <summary>
        /// Null until the deposit is paid or requested.
        /// </summary>
        public DateTime? DepositDate { get; set; }
        public string DepositMode { get; set; }
        public string Reference { get; set; }
        public string Action { get; set; }
        public string Status { get; set; }
        public bool Paid => Status == DepositStatus.Paid;
        public DateTime UpdatedOn { get; set; }
    }
}
