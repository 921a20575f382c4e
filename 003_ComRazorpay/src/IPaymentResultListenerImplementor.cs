/*
 * Connects the Java PaymentResultListener callbacks to two C# event handlers. The constructor
 * creates the Java object and records the sender. OnPaymentError wraps its int and string in
 * PaymentErrorEventArgs, filling P0 and P1. OnPaymentSuccess wraps its string in
 * PaymentSuccessEventArgs, filling P0. Each callback raises only its own handler.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Razorpay;

namespace Com.Razorpay {
  [global::Android.Runtime.Register ("mono/com/razorpay/PaymentResultListenerImplementor")]
  internal sealed class IPaymentResultListenerImplementor : global::Java.Lang.Object, global::Com.Razorpay.IPaymentResultListener {
    object sender;
    public EventHandler<PaymentErrorEventArgs> OnPaymentErrorHandler;
    public EventHandler<PaymentSuccessEventArgs> OnPaymentSuccessHandler;
    public IPaymentResultListenerImplementor (object sender)
      : base (
        global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/razorpay/PaymentResultListenerImplementor", "()V"),
        JniHandleOwnership.TransferLocalRef)
    {
            global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, "()V");
      this.sender =  sender;
    }
    public void OnPaymentError(int p0, string p1)
    {
      // Taking a snapshot of the handler keeps the check and the call on one delegate. A null
      // handler drops the error without any effect.
      var __h = OnPaymentErrorHandler;
      if (__h != null)
        __h (sender, new PaymentErrorEventArgs (p0,p1));
    }
    public void OnPaymentSuccess(string p0)
    {
      var __h = OnPaymentSuccessHandler;
      if (__h != null)
        __h (sender, new PaymentSuccessEventArgs (p0));
    }
     internal static bool __IsEmpty (IPaymentResultListenerImplementor value)
     {
       // Empty only when both handlers are null; one attached handler is enough to make it
       // non-empty.
       return value.OnPaymentErrorHandler == null && value.OnPaymentSuccessHandler == null;
     }
  }
}
