using System;

namespace ObvaTia.Data
{
    /// <summary>
    /// A deposit paid on a plan; also each scheduled deposit of a new plan, where the ids stay
    /// null.
    /// </summary>
    public class AddDepositRequest
    {
        public string investment_id { get; set; }
        public string deposit_id { get; set; }
        public decimal amount { get; set; }
        public DateTime dueDate { get; set; }
        public DateTime? depositDate { get; set; }
        public string depositMode { get; set; }
        public string status { get; set; }
        public string reference { get; set; }
        public string payment_id { get; set; }
        public string action { get; set; }
        public string depositBy { get; set; }
        public string updatedBy { get; set; }
        public DateTime updatedOn { get; set; }
    }
}
