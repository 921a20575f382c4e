/*
 * Declares the C# form of the Java interface com.razorpay.PaymentResultListener, plus an invoker
 * that lets C# call a Java object implementing it. Calls run in two directions. Java reaches C#
 * through the static n_ methods, whose delegates the Register attributes locate through the
 * Get…Handler methods. C# reaches Java through the instance methods, which look up a JNI method ID
 * on the object's class and call it. The invoker holds a global reference to the Java object's
 * class from construction until Dispose. Method IDs are looked up on first use and cached per
 * instance.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace Com.Razorpay {
  [global::Android.Runtime.Register ("com/razorpay/PaymentResultListener", "", "Com.Razorpay.IPaymentResultListenerInvoker")]
  public partial interface IPaymentResultListener : IJavaObject, IJavaPeerable {
    /// <summary>
    /// Ties this method to the Java name and the JNI signature (int, String) returning void. It
    /// also names the static getter that supplies the native callback delegate.
    /// </summary>
    [global::Android.Runtime.Register ("onPaymentError", "(ILjava/lang/String;)V", "GetOnPaymentError_ILjava_lang_String_Handler:Com.Razorpay.IPaymentResultListenerInvoker, Com.Razorpay")]
    void OnPaymentError (int p0, string p1);

    [global::Android.Runtime.Register ("onPaymentSuccess", "(Ljava/lang/String;)V", "GetOnPaymentSuccess_Ljava_lang_String_Handler:Com.Razorpay.IPaymentResultListenerInvoker, Com.Razorpay")]
    void OnPaymentSuccess (string p0);
  }

  // Metadata.xml XPath interface reference: path="/api/package[@name='com.razorpay']/interface[@name='PaymentResultListener']"
  [global::Android.Runtime.Register ("com/razorpay/PaymentResultListener", DoNotGenerateAcw=true)]
  internal class IPaymentResultListenerInvoker : global::Java.Lang.Object, global::Com.Razorpay.IPaymentResultListener {

    /// <summary>
    /// Peer metadata shared by all invoker instances, keyed to the Java interface name.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/razorpay/PaymentResultListener", typeof (IPaymentResultListenerInvoker));

    /// <summary>
    /// Handle of the interface's own Java class; within this class only Validate uses it, to check
    /// incoming objects.
    /// </summary>
    static IntPtr java_class_ref {
      get { return _members.JniPeerType.PeerReference.Handle; }
    }

    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    /// <summary>
    /// Returns the object's actual runtime class (class_ref) rather than the interface.
    /// </summary>
    protected override IntPtr ThresholdClass {
      get { return class_ref; }
    }

    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }

    /// <summary>
    /// Global reference to the wrapped object's class. It is set in the constructor, released in
    /// Dispose, and reset to IntPtr.Zero after disposal.
    /// </summary>
    IntPtr class_ref;

    public static new global::Com.Razorpay.IPaymentResultListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
    {
      return global::Java.Lang.Object.GetObject<global::Com.Razorpay.IPaymentResultListener> (handle, transfer);
    }

    static IntPtr Validate (IntPtr handle)
    {
      // Runs before the base constructor. A handle that is not a PaymentResultListener is rejected
      // with InvalidCastException before any wrapper exists.
      if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
        throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                JNIEnv.GetClassNameFromInstance (handle), "com.razorpay.PaymentResultListener"));
      return handle;
    }

    protected override void Dispose (bool disposing)
    {
      // Deletes the global class reference and then zeroes it, so a second Dispose skips the
      // delete. The base class then releases the object handle.
      if (this.class_ref != IntPtr.Zero)
        JNIEnv.DeleteGlobalRef (this.class_ref);
      this.class_ref = IntPtr.Zero;
      base.Dispose (disposing);
    }

    public IPaymentResultListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
    {
      // The class comes back as a local reference. It is promoted to a global one that outlives
      // the current JNI frame, and the local reference is deleted at once.
      var lref = JNIEnv.GetObjectClass (Handle);
        this.class_ref = JNIEnv.NewGlobalRef (lref);
      JNIEnv.DeleteLocalRef (lref);
    }

    static Delegate cb_onPaymentError_ILjava_lang_String_;
    IntPtr id_onPaymentError_ILjava_lang_String_;
#pragma warning disable 0169
    static Delegate GetOnPaymentError_ILjava_lang_String_Handler ()
    {
      // Builds the native callback delegate on first request and caches it in a static field. The
      // delegate's signature is env, this, an int and an object handle, returning void.
      if (cb_onPaymentError_ILjava_lang_String_ == null)
        cb_onPaymentError_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnPaymentError_ILjava_lang_String_);
      return cb_onPaymentError_ILjava_lang_String_;
    }

    static void n_OnPaymentError_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
    {
      // Entry point when Java calls onPaymentError on a C# implementation. It finds the managed
      // object for native__this, converts the Java string and dispatches. DoNotTransfer leaves the
      // JNI references owned by the caller.
      global::Com.Razorpay.IPaymentResultListener __this = global::Java.Lang.Object.GetObject<global::Com.Razorpay.IPaymentResultListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
      __this.OnPaymentError (p0, p1);
    }
#pragma warning restore 0169

    public unsafe void OnPaymentError (int p0, string p1)
    {
      // The method ID is resolved against class_ref only while the field is still zero, then
      // reused on later calls.
      if (id_onPaymentError_ILjava_lang_String_ == IntPtr.Zero)
        id_onPaymentError_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onPaymentError", "(ILjava/lang/String;)V");
      // Creates a new local Java string. It is deleted after the call so repeated calls do not
      // fill the local reference table.
      IntPtr native_p1 = JNIEnv.NewString (p1);
      // Arguments are placed in Java parameter order: the int first, then the string handle.
      JValue* __args = stackalloc JValue [2];
      __args [0] = new JValue (p0);
      __args [1] = new JValue (native_p1);
      JNIEnv.CallVoidMethod  (Handle, id_onPaymentError_ILjava_lang_String_, __args);
      JNIEnv.DeleteLocalRef (native_p1);
    }

    static Delegate cb_onPaymentSuccess_Ljava_lang_String_;
    IntPtr id_onPaymentSuccess_Ljava_lang_String_;
#pragma warning disable 0169
    static Delegate GetOnPaymentSuccess_Ljava_lang_String_Handler ()
    {
      if (cb_onPaymentSuccess_Ljava_lang_String_ == null)
        cb_onPaymentSuccess_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnPaymentSuccess_Ljava_lang_String_);
      return cb_onPaymentSuccess_Ljava_lang_String_;
    }

    static void n_OnPaymentSuccess_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
    {
      // Same dispatch as the error path, with one string argument.
      global::Com.Razorpay.IPaymentResultListener __this = global::Java.Lang.Object.GetObject<global::Com.Razorpay.IPaymentResultListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
      __this.OnPaymentSuccess (p0);
    }
#pragma warning restore 0169

    public unsafe void OnPaymentSuccess (string p0)
    {
      // Mirrors OnPaymentError with a single string argument: a lazy method ID lookup, then a
      // temporary Java string that is deleted after the call.
      if (id_onPaymentSuccess_Ljava_lang_String_ == IntPtr.Zero)
        id_onPaymentSuccess_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onPaymentSuccess", "(Ljava/lang/String;)V");
      IntPtr native_p0 = JNIEnv.NewString (p0);
      JValue* __args = stackalloc JValue [1];
      __args [0] = new JValue (native_p0);
      JNIEnv.CallVoidMethod  (Handle, id_onPaymentSuccess_Ljava_lang_String_, __args);
      JNIEnv.DeleteLocalRef (native_p0);
    }

  }
}
