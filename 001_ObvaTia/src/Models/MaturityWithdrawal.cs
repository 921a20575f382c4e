using System;

namespace ObvaTia.Models
{
    /// <summary>
    /// The payout at the end of the term: all deposits plus all interest, and the rate applied.
    /// </summary>
    public class MaturityWithdrawal
    {
        public decimal Amount { get; set; }
        /// <summary>
        /// Held in UTC.
        /// </summary>
        public DateTime MaturityDate { get; set; }
        public decimal POR { get; set; }
    }
}
