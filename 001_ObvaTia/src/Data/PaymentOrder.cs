namespace ObvaTia.Data
{
    /// <summary>
    /// Body for CreatePaymentOrder.
    /// </summary>
    public class PaymentOrder
    {
        public decimal amount { get; set; }
    }
}
