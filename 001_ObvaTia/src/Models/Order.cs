namespace ObvaTia.Models
{
    /// <summary>
    /// The payment order the server creates; its Id goes to Razorpay.
    /// </summary>
    public class Order
    {
        public string Id { get; set; }
    }
}
