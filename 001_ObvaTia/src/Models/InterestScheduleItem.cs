using System;

namespace ObvaTia.Models
{
    /// <summary>
    /// The interest a plan earned in the month starting at Date.
    /// </summary>
    public class InterestScheduleItem
    {
        public DateTime Date { get; set; }
        public decimal Amount { get; set; }
    }
}
