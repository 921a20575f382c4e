/*
 * Connects the Java ExternalWalletListener callback to a C# event. The constructor creates the
 * matching Java object and keeps the sender. When Java calls OnExternalWalletSelected, the string
 * and the PaymentData are wrapped in ExternalWalletEventArgs and passed to Handler.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Com.Razorpay;

namespace Com.Razorpay {
  [global::Android.Runtime.Register ("mono/com/razorpay/ExternalWalletListenerImplementor")]
  internal sealed class IExternalWalletListenerImplementor : global::Java.Lang.Object, global::Com.Razorpay.IExternalWalletListener {
    object sender;
    public EventHandler<ExternalWalletEventArgs> Handler;
    /// <summary>
    /// The Java object is allocated before the base constructor runs. Its Java constructor is
    /// invoked only afterwards, once Handle is set.
    /// </summary>
    public IExternalWalletListenerImplementor (object sender)
      : base (
        global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/razorpay/ExternalWalletListenerImplementor", "()V"),
        JniHandleOwnership.TransferLocalRef)
    {
            global::Android.Runtime.JNIEnv.FinishCreateInstance(((global::Java.Lang.Object)this).Handle, "()V");
      this.sender =  sender;
    }
    public void OnExternalWalletSelected(string p0, global::Com.Razorpay.PaymentData p1)
    {
      // Copying the delegate to a local means the null check and the call use the same value. If
      // no handler is attached, the callback is dropped without error.
      var __h = Handler;
      if (__h != null)
        __h (sender, new ExternalWalletEventArgs (p0,p1));
    }
     internal static bool __IsEmpty (IExternalWalletListenerImplementor value)
     {
       // True when Handler is null, meaning this listener forwards nothing.
       return value.Handler == null;
     }
  }
}
