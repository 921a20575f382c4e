/*
 * JSON body that AddWithdrawal posts; that method overwrites updatedBy and updatedOn before
 * sending it.
 */
using System;

namespace ObvaTia.Data
{
    public class AddWithdrawalRequest
    {
        public decimal amount { get; set; }
        public string status { get; set; }
        public string withdrawalFor { get; set; }
        public string updatedBy { get; set; }
        public DateTime updatedOn { get; set; }
    }
}
