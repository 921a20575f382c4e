using System;

namespace ObvaTia.Models
{
    /// <summary>
    /// One month of a plan: the instalment paid that month (0 when none) and the interest earned.
    /// </summary>
    public class EarnedInterest
    {
        public DateTime DepositDate { get; set; }
        public decimal DepositAmount { get; set; }
        public decimal InterestAmount { get; set; }
    }
}
