/*
 * Body for UpdateWithdrawal. The client, investment and withdrawal ids build the URL, and the full
 * object is also sent as JSON.
 */
using System;

namespace ObvaTia.Data
{
    public class UpdateWithdrawalRequest
    {
        public string client_id { get; set; }
        public string investment_id { get; set; }
        public string withdrawal_id { get; set; }
        public string status { get; set; }
        public string reference { get; set; }
        public string withdrawalMode { get; set; }
        public string updatedBy { get; set; }
        public DateTime updatedOn { get; set; }
    }
}
