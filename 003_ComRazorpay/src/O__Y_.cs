/*
 * Wraps the Java class com.razorpay.O__Y_. It exposes two static byte-array fields, read and
 * written as IList<byte>, and three static methods. Each method packs its arguments into a JNI
 * argument buffer and calls through the shared peer metadata. There are no instance members. The
 * Java member names contain $, which C# identifiers cannot hold, so each property or method
 * carries its Java name in Register and in its lookup id.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Android.Runtime;
using Java.Interop;


namespace Com.Razorpay {
  // Metadata.xml XPath class reference: path="/api/package[@name='com.razorpay']/class[@name='O__Y_']"
  [global::Android.Runtime.Register ("com/razorpay/O__Y_", DoNotGenerateAcw=true)]
  public class O__Y_ : global::Java.Lang.Object {
    internal static IntPtr class_ref {
      get {
        return _members.JniPeerType.PeerReference.Handle;
      }
    }

    /// <summary>
    /// Static metadata through which every field and method access here is routed.
    /// </summary>
    static readonly JniPeerMembers _members = new XAPeerMembers ("com/razorpay/O__Y_", typeof (O__Y_));


    public override global::Java.Interop.JniPeerMembers JniPeerMembers {
      get { return _members; }
    }

    protected override IntPtr ThresholdClass {
      get { return _members.JniPeerType.PeerReference.Handle; }
    }

    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }
    // Metadata.xml XPath field reference: path="/api/package[@name='com.razorpay']/class[@name='O__Y_']/field[@name='O_$B_']"
    [Register ("O_$B_")]
    public static unsafe global::System.Collections.Generic.IList<byte> O_b {
      get {
        // The id joins the Java field name and the JNI type [B, meaning a byte array.
        const string __id = "O_$B_.[B";
        var __v = _members.StaticFields.GetObjectValue (__id);
        // Wraps the returned array handle, taking over the local reference the field read
        // produced.
        return global::Android.Runtime.JavaArray<byte>.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
      }
      set {
        const string __id = "O_$B_.[B";
        // Converts the list into a new local Java array before it is stored in the static field.
        IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
        try {
          _members.StaticFields.SetValue (__id, new JniObjectReference (native_value, JniObjectReferenceType.Invalid));
        } finally {
          // Deletes the local reference even if the store fails; the field keeps its own reference
          // to the array.
          JNIEnv.DeleteLocalRef (native_value);
        }
      }
    }

    // Metadata.xml XPath field reference: path="/api/package[@name='com.razorpay']/class[@name='O__Y_']/field[@name='c__C_']"
    [Register ("c__C_")]
    public static unsafe global::System.Collections.Generic.IList<byte> CC {
      get {
        // Same id format as O_b: Java field name, a dot, then [B.
        const string __id = "c__C_.[B";
        var __v = _members.StaticFields.GetObjectValue (__id);
        // Same wrapping as O_b; the local reference from the read is taken over.
        return global::Android.Runtime.JavaArray<byte>.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
      }
      set {
        const string __id = "c__C_.[B";
        // Builds a fresh local Java array from the list for the store.
        IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
        try {
          _members.StaticFields.SetValue (__id, new JniObjectReference (native_value, JniObjectReferenceType.Invalid));
        } finally {
          // Frees the temporary local reference whether or not SetValue succeeds.
          JNIEnv.DeleteLocalRef (native_value);
        }
      }
    }

    /// <summary>
    /// Wraps an existing Java object; no public way to create one from C# is given.
    /// </summary>
    protected O__Y_ (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
    {
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.razorpay']/class[@name='O__Y_']/method[@name='R$$r_' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='char'] and parameter[3][@type='int']]"
    [Register ("R$$r_", "(ICI)Ljava/lang/Object;", "")]
    public static unsafe global::Java.Lang.Object R__r_ (int p0, char p1, int p2)
    {
      // The JNI signature in the id takes int, char and int and returns an Object; it picks this
      // overload of R$$r_.
      const string __id = "R$$r_.(ICI)Ljava/lang/Object;";
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [3];
        __args [0] = new JniArgumentValue (p0);
        __args [1] = new JniArgumentValue (p1);
        __args [2] = new JniArgumentValue (p2);
        var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
        // The returned object is wrapped as a managed peer that takes ownership of its local
        // reference.
        return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      } finally {
      }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.razorpay']/class[@name='O__Y_']/method[@name='R$$r_' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
    [Register ("R$$r_", "(Ljava/lang/Object;)I", "")]
    public static unsafe int R__r_ (global::Java.Lang.Object p0)
    {
      // The other R$$r_ overload, chosen by its signature: it takes any Java object and returns an
      // int.
      const string __id = "R$$r_.(Ljava/lang/Object;)I";
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
        __args [0] = new JniArgumentValue (p0);
        var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
        return __rm;
      } finally {
        // Keeps p0 reachable until the Java call returns, so its handle is not released while Java
        // still uses it.
        GC.KeepAlive (p0);
      }
    }

    // Metadata.xml XPath method reference: path="/api/package[@name='com.razorpay']/class[@name='O__Y_']/method[@name='a_$P$' and count(parameter)=1 and parameter[1][@type='int']]"
    [Register ("a_$P$", "(I)I", "")]
    public static unsafe int A__P_ (int p0)
    {
      // Takes one int and returns the Java method's int result unchanged.
      const string __id = "a_$P$.(I)I";
      try {
        JniArgumentValue* __args = stackalloc JniArgumentValue [1];
        __args [0] = new JniArgumentValue (p0);
        var __rm = _members.StaticMethods.InvokeInt32Method (__id, __args);
        return __rm;
      } finally {
      }
    }

  }
}
