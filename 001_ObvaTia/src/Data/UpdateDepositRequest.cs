/*
 * Body for UpdateDeposit. The three ids build the URL, and the whole object, ids included, is also
 * sent as the JSON body.
 */
using System;

namespace ObvaTia.Data
{
    public class UpdateDepositRequest
    {
        public string client_id { get; set; }
        public string investment_id { get; set; }
        public string deposit_id { get; set; }
        public string status { get; set; }
        public string investmentStatus { get; set; }

        public string updatedBy { get; set; }
        public DateTime updatedOn { get; set; }
    }
}
