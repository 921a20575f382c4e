namespace ObvaTia.Models
{
    /// <summary>
    /// The error Razorpay reports for a payment that did not go through. Its fields may come at
    /// the top level or nested under "error"; Description reads either.
    /// </summary>
    public class PaymentError
    {
        private string _description;
        public string Description
        {
            get => _description ?? Error?.Description;
            set => _description = value;
        }
        public PaymentError Error { get; set; }
    }
}
