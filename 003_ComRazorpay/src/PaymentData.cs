/*
 * Wraps the Java class com.razorpay.PaymentData so that managed code can hold instances of it. It
 * adds nothing beyond the JNI plumbing.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace Com.Razorpay {
  // Metadata.xml XPath class reference: path="/api/package[@name='com.razorpay']/class[@name='PaymentData']"
  [global::Android.Runtime.Register ("com/razorpay/PaymentData", DoNotGenerateAcw=true)]
  public class PaymentData : global::Java.Lang.Object {
    internal static IntPtr class_ref {
      get {
        return _members.JniPeerType.PeerReference.Handle;
      }
    }

    /// <summary>
    /// Looks up the Java class by its JNI name; the handle properties read from it.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/razorpay/PaymentData", typeof (PaymentData));


    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    protected override IntPtr ThresholdClass {
      get { return _members.JniPeerType.PeerReference.Handle; }
    }

    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }
    /// <summary>
    /// Wraps an existing Java object; transfer says who owns the reference.
    /// </summary>
    protected PaymentData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
    {
    }

  }
}
