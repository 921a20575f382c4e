/*
 * Exposes the Java class com.razorpay.OTP to C# with no callable members, only the peer metadata
 * needed to wrap an existing Java instance.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace Com.Razorpay {
  // Metadata.xml XPath class reference: path="/api/package[@name='com.razorpay']/class[@name='OTP']"
  [global::Android.Runtime.Register ("com/razorpay/OTP", DoNotGenerateAcw=true)]
  public class OTP : global::Java.Lang.Object {
    internal static IntPtr class_ref {
      get {
        return _members.JniPeerType.PeerReference.Handle;
      }
    }

    /// <summary>
    /// Metadata keyed to the Java class name and shared by all instances.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/razorpay/OTP", typeof (OTP));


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
    /// The only constructor wraps an existing Java reference, following the transfer ownership
    /// rule.
    /// </summary>
    protected OTP (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
    {
    }

  }
}
