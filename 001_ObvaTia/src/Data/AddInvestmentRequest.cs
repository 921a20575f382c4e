using System;
using System.Collections.Generic;

namespace ObvaTia.Data
{
    /// <summary>
    /// Body of a new plan, posted with its scheduled deposits; the first deposit is the one paid
    /// now.
    /// </summary>
    public class AddInvestmentRequest
    {
        public decimal depositAmount { get; set; }
        public string investmentPlan { get; set; }
        public int investmentPeriod { get; set; }
        public string nomineeName { get; set; }
        public DateTime investmentDate { get; set; }
        public string status { get; set; }
        public decimal yearlyInterestRate { get; set; }
        public string withdrawalSchedule { get; set; }
        public List<AddDepositRequest> deposits { get; set; }
        public string updatedBy { get; set; }
        public DateTime updatedOn { get; set; }
    }
}
