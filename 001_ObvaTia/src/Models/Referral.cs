using System;

namespace ObvaTia.Models
{
    /// <summary>
    /// A client this client referred; Withdrawal is null until a benefit is due.
    /// </summary>
    public class Referral
    {
        public string _id { get; set; }
        public string Name { get; set; }
        public string ClientCode { get; set; }
        public Withdrawal Withdrawal { get; set; }
        public DateTime UpdatedOn { get; set; }
    }
}
