using System;

namespace ObvaTia.Models
{
    /// <summary>
    /// A payout on a plan, or a referral benefit.
    /// </summary>
    public class Withdrawal
    {
        public string _id { get; set; }
        public decimal Amount { get; set; }
        public string Status { get; set; }
        public string WithdrawalMode { get; set; }
        public DateTime UpdatedOn { get; set; }
    }
}
