using System;

namespace ObvaTia.Data
{
    /// <summary>
    /// Profile body for a client's own edit and for an admin's edit; it carries no email.
    /// </summary>
    public class UpdateProfileRequest
    {
        public string name { get; set; }
        public string address { get; set; }
        public DateTime dob { get; set; }
        public string nomineeName { get; set; }
        public string nomineeRelationship { get; set; }
        public string nomineeAadharCard { get; set; }
        public string gender { get; set; }
        public string accountStatus { get; set; }
        public string phone { get; set; }
        public string updatedBy { get; set; }
        public DateTime updatedOn { get; set; }
    }
}
