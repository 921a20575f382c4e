using System.Collections.Generic;

namespace ObvaTia.Models
{
    /// <summary>
    /// The plan's fields as given, its monthly rows and its maturity payout.
    /// </summary>
    public class CalculationOutput
    {
        public string InvestmentPlan { get; set; }
        public int InvestmentPeriod { get; set; }
        public decimal DepositAmount { get; set; }
        public decimal YearlyInterestRate { get; set; }
        public string WithdrawalSchedule { get; set; }
        public string NomineeName { get; set; }
        public List<EarnedInterest> EarnedInterests { get; set; }
        public MaturityWithdrawal MaturityWithdrawal { get; set; }
    }
}
