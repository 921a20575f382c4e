/*
 * Declares the C# form of the Java interface com.razorpay.TelveniaJSONCallback, whose one method
 * takes an org.json JSONObject, plus an invoker for calling it on a Java object. Java-to-C# calls
 * enter through n_OnResponse_Lorg_json_JSONObject_, whose delegate is built once and cached.
 * C#-to-Java calls go through OnResponse, which resolves the method ID on the object's class the
 * first time. The invoker keeps a global reference to that class from construction until Dispose.
 */
using System;
using Android.Runtime;
using Java.Interop;


namespace Com.Razorpay {
  [global::Android.Runtime.Register ("com/razorpay/TelveniaJSONCallback", "", "Com.Razorpay.ITelveniaJSONCallbackInvoker")]
  public partial interface ITelveniaJSONCallback : IJavaObject, IJavaPeerable {
    /// <summary>
    /// Binds this method to the Java onResponse taking a JSONObject and returning void.
    /// </summary>
    [global::Android.Runtime.Register ("onResponse", "(Lorg/json/JSONObject;)V", "GetOnResponse_Lorg_json_JSONObject_Handler:Com.Razorpay.ITelveniaJSONCallbackInvoker, Com.Razorpay")]
    void OnResponse (global::Org.Json.JSONObject p0);
  }

  // Metadata.xml XPath interface reference: path="/api/package[@name='com.razorpay']/interface[@name='TelveniaJSONCallback']"
  [global::Android.Runtime.Register ("com/razorpay/TelveniaJSONCallback", DoNotGenerateAcw=true)]
  internal class ITelveniaJSONCallbackInvoker : global::Java.Lang.Object, global::Com.Razorpay.ITelveniaJSONCallback {

    /// <summary>
    /// Peer metadata shared by all invoker instances.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/razorpay/TelveniaJSONCallback", typeof (ITelveniaJSONCallbackInvoker));

    static IntPtr java_class_ref {
      get { return _members.JniPeerType.PeerReference.Handle; }
    }

    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    /// <summary>
    /// Lookups use the wrapped object's own class in class_ref.
    /// </summary>
    protected override IntPtr ThresholdClass {
      get { return class_ref; }
    }

    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }

    /// <summary>
    /// Global class reference, released and zeroed in Dispose.
    /// </summary>
    IntPtr class_ref;

    public static new global::Com.Razorpay.ITelveniaJSONCallback GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
    {
      return global::Java.Lang.Object.GetObject<global::Com.Razorpay.ITelveniaJSONCallback> (handle, transfer);
    }

    static IntPtr Validate (IntPtr handle)
    {
      // Rejects any handle that is not a TelveniaJSONCallback with InvalidCastException before the
      // base constructor stores it.
      if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
        throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
                JNIEnv.GetClassNameFromInstance (handle), "com.razorpay.TelveniaJSONCallback"));
      return handle;
    }

    protected override void Dispose (bool disposing)
    {
      // The zero check and reset make a second Dispose skip the delete.
      if (this.class_ref != IntPtr.Zero)
        JNIEnv.DeleteGlobalRef (this.class_ref);
      this.class_ref = IntPtr.Zero;
      base.Dispose (disposing);
    }

    public ITelveniaJSONCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
    {
      // Promotes the object's class to a global reference and frees the local one right away.
      var lref = JNIEnv.GetObjectClass (Handle);
        this.class_ref = JNIEnv.NewGlobalRef (lref);
      JNIEnv.DeleteLocalRef (lref);
    }

    static Delegate cb_onResponse_Lorg_json_JSONObject_;
    IntPtr id_onResponse_Lorg_json_JSONObject_;
#pragma warning disable 0169
    static Delegate GetOnResponse_Lorg_json_JSONObject_Handler ()
    {
      // The native delegate takes env, this and one object handle; it is created once and cached
      // statically.
      if (cb_onResponse_Lorg_json_JSONObject_ == null)
        cb_onResponse_Lorg_json_JSONObject_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnResponse_Lorg_json_JSONObject_);
      return cb_onResponse_Lorg_json_JSONObject_;
    }

    static void n_OnResponse_Lorg_json_JSONObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
    {
      // DoNotTransfer on both lookups leaves the JNI references owned by the Java caller.
      global::Com.Razorpay.ITelveniaJSONCallback __this = global::Java.Lang.Object.GetObject<global::Com.Razorpay.ITelveniaJSONCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
      global::Org.Json.JSONObject p0 = global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (native_p0, JniHandleOwnership.DoNotTransfer);
      __this.OnResponse (p0);
    }
#pragma warning restore 0169

    public unsafe void OnResponse (global::Org.Json.JSONObject p0)
    {
      // The method ID is resolved once per instance and cached.
      if (id_onResponse_Lorg_json_JSONObject_ == IntPtr.Zero)
        id_onResponse_Lorg_json_JSONObject_ = JNIEnv.GetMethodID (class_ref, "onResponse", "(Lorg/json/JSONObject;)V");
      JValue* __args = stackalloc JValue [1];
      // The JSONObject is passed by its own handle, so no temporary reference is created and
      // nothing needs deleting afterwards.
      __args [0] = new JValue (p0);
      JNIEnv.CallVoidMethod  (Handle, id_onResponse_Lorg_json_JSONObject_, __args);
    }

  }
}
