// Stand-in for the Razorpay SDK's Java side (com/razorpay/Checkout): a billing stand-in that answers "not paid"
// unless a test's own call sets AnswerPaid. It knows the binding only by JNI names (see StandIn.Jvm).
using System;
using Org.Json;

namespace StandIn
{
    public static class RazorpayCheckout
    {
        const int PaymentCanceled = 0;
        const string CancelledDescription = "{\"description\":\"Payment cancelled by user.\"}";
        const string WithDataListener = "com/razorpay/PaymentResultWithDataListener";
        const string Listener = "com/razorpay/PaymentResultListener";

        /// <summary>Test only: answer paid (onPaymentSuccess) instead of not paid (onPaymentError).</summary>
        public static bool AnswerPaid { get; set; }

        /// <summary>The key of the last checkout opened.</summary>
        public static string Key { get; private set; }

        /// <summary>The options of the last checkout opened.</summary>
        public static JSONObject Options { get; private set; }

        /// <summary>The payment id of the last paid answer.</summary>
        public static string PaymentId { get; private set; }

        internal static void Define()
        {
            var checkout = Jvm.Class("com/razorpay/Checkout");
            checkout.Methods["<init>.()V"] = (self, args) => null;
            checkout.Methods["setKeyID.(Ljava/lang/String;)V"] = (self, args) =>
            {
                self.Fields["key"] = args[0];
                return null;
            };
            checkout.Methods["open.(Landroid/app/Activity;Lorg/json/JSONObject;)V"] = Open;
        }

        /// <summary>Records the key and options; the answer comes to the activity after open returns.</summary>
        static object Open(JavaObject self, object[] args)
        {
            var activity = args[0] ?? throw new NullReferenceException("Checkout.open: activity is null");
            self.Fields.TryGetValue("key", out var key);
            Key = (string)key;
            Options = (JSONObject)Jvm.PeerOf(args[1]);
            Phone.AddEvent("checkout opened: key " + Key + " " + Options);
            MainLooper.Post(() => Answer(activity));
            return null;
        }

        static void Answer(object activity)
        {
            var data = new JavaObject("com/razorpay/PaymentData");
            if (AnswerPaid)
            {
                PaymentId = "pay_" + Guid.NewGuid().ToString("N").Substring(0, 14);
            }
            Phone.AddEvent(AnswerPaid ? "checkout answered: paid " + PaymentId : "checkout answered: not paid");
            if (Jvm.IsInstanceOf(activity, WithDataListener))
            {
                if (AnswerPaid)
                {
                    Jvm.Call(activity, "onPaymentSuccess", "(Ljava/lang/String;Lcom/razorpay/PaymentData;)V", PaymentId, data);
                }
                else
                {
                    Jvm.Call(activity, "onPaymentError", "(ILjava/lang/String;Lcom/razorpay/PaymentData;)V", PaymentCanceled, CancelledDescription, data);
                }
            }
            else if (Jvm.IsInstanceOf(activity, Listener))
            {
                if (AnswerPaid)
                {
                    Jvm.Call(activity, "onPaymentSuccess", "(Ljava/lang/String;)V", PaymentId);
                }
                else
                {
                    Jvm.Call(activity, "onPaymentError", "(ILjava/lang/String;)V", PaymentCanceled, CancelledDescription);
                }
            }
        }
    }
}
