/*
 * Carries the payment key that GetRazorpayKeyAsync fetches and then caches.
 */
namespace ObvaTia.Data
{
    public class GetRazorpayResponse
    {
        public string RazorpayKey { get; set; }
    }
}
