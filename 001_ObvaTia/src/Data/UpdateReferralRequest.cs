/*
 * Shared body for UpdateReferral and UpdateAdminReferral. client_id and referral_id form the URL
 * and are also sent in the JSON.
 */
using System;

namespace ObvaTia.Data
{
    public class UpdateReferralRequest
    {
        public string client_id { get; set; }
        public string referral_id { get; set; }
        public string status { get; set; }
        public string reference { get; set; }
        public string withdrawalMode { get; set; }
        public string updatedBy { get; set; }
        public DateTime updatedOn { get; set; }
    }
}
