/*
 * Body for UpdateReferredBy, holding the referrer number and the audit fields.
 */
using System;

namespace ObvaTia.Data
{
    public class UpdateReferredByRequest
    {
        public int referredBy { get; set; }
        public string updatedBy { get; set; }
        public DateTime updatedOn { get; set; }
    }
}
