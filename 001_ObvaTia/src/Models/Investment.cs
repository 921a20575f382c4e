using System;
using System.Collections.Generic;

namespace ObvaTia.Models
{
    /// <summary>
    /// A client's plan with its deposits and withdrawals. Status is "Requested", "Active",
    /// "Rejected", "Cancelled" or "Closed".
    /// </summary>
    public class Investment
    {
        public string _id { get; set; }
        public string Name { get; set; }
        public string InvestmentPlan { get; set; }
        /// <summary>
        /// In years.
        /// </summary>
        public int InvestmentPeriod { get; set; }
        /// <summary>
        /// The fixed instalment amount.
        /// </summary>
        public decimal DepositAmount { get; set; }
        /// <summary>
        /// Percent per year.
        /// </summary>
        public decimal YearlyInterestRate { get; set; }
        public string WithdrawalSchedule { get; set; }
        public string NomineeName { get; set; }
        public string Status { get; set; }
        public int PaidDeposits { get; set; }
        public int PendingDeposits { get; set; }
        public int NumberOfDeposits { get; set; }
        /// <summary>
        /// Held in UTC; unset (default) on a plan not yet stored.
        /// </summary>
        public DateTime InvestmentDate { get; set; }
        public DateTime UpdatedOn { get; set; }
        public List<Deposit> Deposits { get; set; }
        public List<Withdrawal> Withdrawals { get; set; }
    }
}
