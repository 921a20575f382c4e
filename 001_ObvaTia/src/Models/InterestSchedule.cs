/*
 * Pairs an accumulated interest total with its schedule items; the constructor starts Items as an
 * empty list.
 */
using System.Collections.Generic;

namespace ObvaTia.Models
{
    public class InterestSchedule
    {
        public decimal AccumulatedInterest { get; set; }
        public List<InterestScheduleItem> Items { get; set; }

        public InterestSchedule()
        {
            Items = new List<InterestScheduleItem>();
        }
    }
}
