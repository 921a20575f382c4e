/*
 * Body for UpdateInvestment. client_id and investment_id build the URL, and every field, those ids
 * included, is serialized into the PUT body.
 */
using System;

namespace ObvaTia.Data
{
    public class UpdateInvestmentRequest
    {
        public string client_id { get; set; }
        public string investment_id { get; set; }
        public string reference { get; set; }
        public string withdrawalMode { get; set; }
        public string withdrawalFor { get; set; }
        public decimal amount { get; set; }
        public string investmentStatus { get; set; }
        public string withdrawalStatus { get; set; }
        public string updatedBy { get; set; }
        public DateTime updatedOn { get; set; }
    }
}
