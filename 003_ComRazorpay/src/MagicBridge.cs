/*
 * Wraps the Java class com.razorpay.MagicBridge so C# can call its relay method with a string. The
 * protected constructor only wraps an existing Java reference. Class metadata is held once in a
 * static field that is shared by all instances.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace Com.Razorpay {
  // Metadata.xml XPath class reference: path="/api/package[@name='com.razorpay']/class[@name='MagicBridge']"
  [global::Android.Runtime.Register ("com/razorpay/MagicBridge", DoNotGenerateAcw=true)]
  public class MagicBridge : global::Java.Lang.Object {
    /// <summary>
    /// Handle of the Java class, taken from the shared peer metadata.
    /// </summary>
    internal static IntPtr class_ref {
      get {
        return _members.JniPeerType.PeerReference.Handle;
      }
    }

    static readonly JniPeerMembers _members = new XAPeerMembers ("com/razorpay/MagicBridge", typeof (MagicBridge));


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
    /// Wraps an existing Java object; transfer says whether the reference passed in is taken over.
    /// </summary>
    protected MagicBridge (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
    {
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.razorpay']/class[@name='MagicBridge']/method[@name='relay' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
    [Register ("relay", "(Ljava/lang/String;)V", "")]
    public unsafe void Relay (string p0)
    {
      // A local Java string is created for the argument and must be freed after the call.
      IntPtr native_p0 = JNIEnv.NewString (p0);
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
        __args [0] = new JniArgumentValue (native_p0);
        // The call is nonvirtual, so it always runs MagicBridge's own relay even if a Java
        // subclass overrides it.
        _members.InstanceMethods.InvokeNonvirtualVoidMethod ("relay.(Ljava/lang/String;)V", this, __args);
      } finally {
        // Runs even when the call throws, so the temporary string is always released.
        JNIEnv.DeleteLocalRef (native_p0);
      }
    }

  }
}
