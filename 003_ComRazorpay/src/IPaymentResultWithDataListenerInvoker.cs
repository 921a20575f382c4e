/*
 * Declares the C# form of the Java interface com.razorpay.PaymentResultWithDataListener, whose two
 * callbacks also carry a PaymentData, plus an invoker for calling it on a Java object. Java-to-C#
 * calls enter through the static n_ methods, which get the managed object and arguments from JNI
 * handles. C#-to-Java calls go through the instance methods, which resolve a method ID on the
 * object's runtime class the first time and reuse it. The class reference is global and lives from
 * the constructor until Dispose.
 */
using System;
using Android.Runtime;
using Java.Interop;



namespace Com.Razorpay {
  [global::Android.Runtime.Register ("com/razorpay/PaymentResultWithDataListener", "", "Com.Razorpay.IPaymentResultWithDataListenerInvoker")]
  public partial interface IPaymentResultWithDataListener : IJavaObject, IJavaPeerable {
    /// <summary>
    /// Maps to the Java onPaymentError taking int, String and PaymentData, and names the getter
    /// that supplies its native delegate.
    /// </summary>
    [global::Android.Runtime.Register ("onPaymentError", "(ILjava/lang/String;Lcom/razorpay/PaymentData;)V", "GetOnPaymentError_ILjava_lang_String_Lcom_razorpay_PaymentData_Handler:Com.Razorpay.IPaymentResultWithDataListenerInvoker, Com.Razorpay")]
    void OnPaymentError (int p0, string p1, global::Com.Razorpay.PaymentData p2);

    [global::Android.Runtime.Register ("onPaymentSuccess", "(Ljava/lang/String;Lcom/razorpay/PaymentData;)V", "GetOnPaymentSuccess_Ljava_lang_String_Lcom_razorpay_PaymentData_Handler:Com.Razorpay.IPaymentResultWithDataListenerInvoker, Com.Razorpay")]
    void OnPaymentSuccess (string p0, global::Com.Razorpay.PaymentData p1);
  }

  // Metadata.xml XPath interface reference: path="/api/package[@name='com.razorpay']/interface[@name='PaymentResultWithDataListener']"
  [global::Android.Runtime.Register ("com/razorpay/PaymentResultWithDataListener", DoNotGenerateAcw=true)]
  internal class IPaymentResultWithDataListenerInvoker : global::Java.Lang.Object, global::Com.Razorpay.IPaymentResultWithDataListener {

    /// <summary>
    /// Metadata shared by all instances, keyed to the Java interface name.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/razorpay/PaymentResultWithDataListener", typeof (IPaymentResultWithDataListenerInvoker));

    /// <summary>
    /// The interface class handle, used by Validate for the instance-of check.
    /// </summary>
    static IntPtr java_class_ref {
      get { return _members.JniPeerType.PeerReference.Handle; }
    }

    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    /// <summary>
    /// Method lookups go against the concrete runtime class held in class_ref.
    /// </summary>
    protected override IntPtr ThresholdClass {
      get { return class_ref; }
    }

    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }

    /// <summary>
    /// Global reference to the object's class; it is IntPtr.Zero once disposed.
    /// </summary>
    IntPtr class_ref;

    public static new global::Com.Razorpay.IPaymentResultWithDataListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
    {
      return global::Java.Lang.Object.GetObject<global::Com.Razorpay.IPaymentResultWithDataListener> (handle, transfer);
    }

    static IntPtr Validate (IntPtr handle)
    {
      // Checked before the base constructor runs, so an object of the wrong Java type throws
      // InvalidCastException and never gets a wrapper.
      if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
        throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                JNIEnv.GetClassNameFromInstance (handle), "com.razorpay.PaymentResultWithDataListener"));
      return handle;
    }

    protected override void Dispose (bool disposing)
    {
      // Deletes the global reference once and zeroes it so a repeat Dispose is harmless. The base
      // class then releases the object handle.
      if (this.class_ref != IntPtr.Zero)
        JNIEnv.DeleteGlobalRef (this.class_ref);
      this.class_ref = IntPtr.Zero;
      base.Dispose (disposing);
    }

    public IPaymentResultWithDataListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
    {
      // The local class reference is made global for the object's lifetime and the local one is
      // freed at once.
      var lref = JNIEnv.GetObjectClass (Handle);
        this.class_ref = JNIEnv.NewGlobalRef (lref);
      JNIEnv.DeleteLocalRef (lref);
    }

    static Delegate cb_onPaymentError_ILjava_lang_String_Lcom_razorpay_PaymentData_;
    IntPtr id_onPaymentError_ILjava_lang_String_Lcom_razorpay_PaymentData_;
#pragma warning disable 0169
    static Delegate GetOnPaymentError_ILjava_lang_String_Lcom_razorpay_PaymentData_Handler ()
    {
      // Creates the delegate on first request and caches it statically for every later
      // registration. It takes env, this, an int and two object handles.
      if (cb_onPaymentError_ILjava_lang_String_Lcom_razorpay_PaymentData_ == null)
        cb_onPaymentError_ILjava_lang_String_Lcom_razorpay_PaymentData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILL_V) n_OnPaymentError_ILjava_lang_String_Lcom_razorpay_PaymentData_);
      return cb_onPaymentError_ILjava_lang_String_Lcom_razorpay_PaymentData_;
    }

    static void n_OnPaymentError_ILjava_lang_String_Lcom_razorpay_PaymentData_ (IntPtr jnienv, IntPtr native__this, int pos0, IntPtr native_pos1, IntPtr native_p2)
    {
      // Looks up the managed implementation behind native__this without taking over the JNI
      // reference.
      global::Com.Razorpay.IPaymentResultWithDataListener __this = global::Java.Lang.Object.GetObject<global::Com.Razorpay.IPaymentResultWithDataListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      string pos1 = Android.Runtime.JNIEnv.GetString (native_pos1, JniHandleOwnership.DoNotTransfer);
      // The PaymentData handle is wrapped as a managed peer; DoNotTransfer leaves its reference
      // owned by the caller.
      global::Com.Razorpay.PaymentData p2 = global::Java.Lang.Object.GetObject<global::Com.Razorpay.PaymentData> (native_p2, JniHandleOwnership.DoNotTransfer);
      __this.OnPaymentError (pos0, pos1, p2);
    }
#pragma warning restore 0169

    public unsafe void OnPaymentError (int pos0, string pos1, global::Com.Razorpay.PaymentData p2)
    {
      // Resolves the method ID against class_ref only on the first call.
      if (id_onPaymentError_ILjava_lang_String_Lcom_razorpay_PaymentData_ == IntPtr.Zero)
        id_onPaymentError_ILjava_lang_String_Lcom_razorpay_PaymentData_ = JNIEnv.GetMethodID (class_ref, "onPaymentError", "(ILjava/lang/String;Lcom/razorpay/PaymentData;)V");
      // Only the string needs a temporary Java object; it is deleted after the call.
      IntPtr native_pos1 = JNIEnv.NewString (pos1);
      JValue* __args = stackalloc JValue [3];
      __args [0] = new JValue (pos0);
      __args [1] = new JValue (native_pos1);
      // p2 is passed by its existing handle, so no new local reference is made and only
      // native_pos1 is deleted afterwards.
      __args [2] = new JValue (p2);
      JNIEnv.CallVoidMethod  (Handle, id_onPaymentError_ILjava_lang_String_Lcom_razorpay_PaymentData_, __args);
      JNIEnv.DeleteLocalRef (native_pos1);
    }

    static Delegate cb_onPaymentSuccess_Ljava_lang_String_Lcom_razorpay_PaymentData_;
    IntPtr id_onPaymentSuccess_Ljava_lang_String_Lcom_razorpay_PaymentData_;
#pragma warning disable 0169
    static Delegate GetOnPaymentSuccess_Ljava_lang_String_Lcom_razorpay_PaymentData_Handler ()
    {
      // Same caching as the error delegate, for a callback taking two object handles.
      if (cb_onPaymentSuccess_Ljava_lang_String_Lcom_razorpay_PaymentData_ == null)
        cb_onPaymentSuccess_Ljava_lang_String_Lcom_razorpay_PaymentData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnPaymentSuccess_Ljava_lang_String_Lcom_razorpay_PaymentData_);
      return cb_onPaymentSuccess_Ljava_lang_String_Lcom_razorpay_PaymentData_;
    }

    static void n_OnPaymentSuccess_Ljava_lang_String_Lcom_razorpay_PaymentData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_pos0, IntPtr native_p1)
    {
      // Gets the managed object and converts the string and the PaymentData before dispatching to
      // the interface method.
      global::Com.Razorpay.IPaymentResultWithDataListener __this = global::Java.Lang.Object.GetObject<global::Com.Razorpay.IPaymentResultWithDataListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      string pos0 = Android.Runtime.JNIEnv.GetString (native_pos0, JniHandleOwnership.DoNotTransfer);
      global::Com.Razorpay.PaymentData p1 = global::Java.Lang.Object.GetObject<global::Com.Razorpay.PaymentData> (native_p1, JniHandleOwnership.DoNotTransfer);
      __this.OnPaymentSuccess (pos0, p1);
    }
#pragma warning restore 0169

    public unsafe void OnPaymentSuccess (string pos0, global::Com.Razorpay.PaymentData p1)
    {
      // Lazy lookup of the two-argument success method on class_ref.
      if (id_onPaymentSuccess_Ljava_lang_String_Lcom_razorpay_PaymentData_ == IntPtr.Zero)
        id_onPaymentSuccess_Ljava_lang_String_Lcom_razorpay_PaymentData_ = JNIEnv.GetMethodID (class_ref, "onPaymentSuccess", "(Ljava/lang/String;Lcom/razorpay/PaymentData;)V");
      IntPtr native_pos0 = JNIEnv.NewString (pos0);
      JValue* __args = stackalloc JValue [2];
      // The string goes first and the PaymentData handle second, matching the Java signature.
      __args [0] = new JValue (native_pos0);
      __args [1] = new JValue (p1);
      JNIEnv.CallVoidMethod  (Handle, id_onPaymentSuccess_Ljava_lang_String_Lcom_razorpay_PaymentData_, __args);
      // Frees the temporary Java string; the PaymentData handle is not owned here.
      JNIEnv.DeleteLocalRef (native_pos0);
    }

  }
}
