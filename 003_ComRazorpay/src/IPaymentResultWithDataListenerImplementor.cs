/*
 * Connects the Java PaymentResultWithDataListener callbacks to C# events, passing a PaymentData
 * along with each result. The constructor creates the Java object and stores the sender. Each
 * callback builds event args from its arguments and raises only its own handler, or does nothing
 * when that handler is null. The shared event-args classes are filled through their data-carrying
 * constructors here.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Razorpay;

namespace Com.Razorpay {
  [global::Android.Runtime.Register ("mono/com/razorpay/PaymentResultWithDataListenerImplementor")]
  internal sealed class IPaymentResultWithDataListenerImplementor : global::Java.Lang.Object, global::Com.Razorpay.IPaymentResultWithDataListener {
    object sender;
    public EventHandler<PaymentErrorEventArgs> OnPaymentErrorHandler;
    public EventHandler<PaymentSuccessEventArgs> OnPaymentSuccessHandler;
    public IPaymentResultWithDataListenerImplementor (object sender)
      : base (
        global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/razorpay/PaymentResultWithDataListenerImplementor", "()V"),
        JniHandleOwnership.TransferLocalRef)
    {
            global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, "()V");
      this.sender =  sender;
    }
    /// <summary>
    /// Uses the three-argument PaymentErrorEventArgs constructor. Handlers must therefore read
    /// Pos0, Pos1 and P2, while P0 and P1 stay at 0 and null.
    /// </summary>
    public void OnPaymentError(int pos0, string pos1, global::Com.Razorpay.PaymentData p2)
    {
      var __h = OnPaymentErrorHandler;
      if (__h != null)
        __h (sender, new PaymentErrorEventArgs (pos0,pos1,p2));
    }
    /// <summary>
    /// The two-argument constructor fills Pos0 and P1 and leaves P0 null.
    /// </summary>
    public void OnPaymentSuccess(string pos0, global::Com.Razorpay.PaymentData p1)
    {
      var __h = OnPaymentSuccessHandler;
      if (__h != null)
        __h (sender, new PaymentSuccessEventArgs (pos0,p1));
    }
     internal static bool __IsEmpty (IPaymentResultWithDataListenerImplementor value)
     {
       // True only when neither handler is attached.
       return value.OnPaymentErrorHandler == null && value.OnPaymentSuccessHandler == null;
     }
  }
}
