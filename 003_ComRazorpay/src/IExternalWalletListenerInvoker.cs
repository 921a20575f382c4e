/*
 * Binds a Java listener interface in both directions. A managed implementation receives Java's
 * onExternalWalletSelected call through the static n_ callback, whose handler is named in the
 * interface's Register attribute. A Java object handed to C# as this interface is wrapped in the
 * invoker, which checks the object's type, keeps a global reference to its class, caches the
 * method ID and calls Java through JNIEnv. ExternalWalletEventArgs holds the same two arguments as
 * read-only properties.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Razorpay {
	[global::Android.Runtime.Register ("com/razorpay/ExternalWalletListener", "", "Com.Razorpay.IExternalWalletListenerInvoker")]
	public partial interface IExternalWalletListener : IJavaObject, IJavaPeerable {
		/// <summary>
		/// The Register attribute names the handler method together with its invoker type and
		/// assembly, which is how the runtime locates the callback for managed implementations.
		/// </summary>
		[global::Android.Runtime.Register ("onExternalWalletSelected", "(Ljava/lang/String;Lcom/razorpay/PaymentData;)V", "GetOnExternalWalletSelected_Ljava_lang_String_Lcom_razorpay_PaymentData_Handler:Com.Razorpay.IExternalWalletListenerInvoker, Com.Razorpay")]
		void OnExternalWalletSelected (string p0, global::Com.Razorpay.PaymentData p1);
	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.razorpay']/interface[@name='ExternalWalletListener']"
	[global::Android.Runtime.Register ("com/razorpay/ExternalWalletListener", DoNotGenerateAcw=true)]
	internal partial class IExternalWalletListenerInvoker : global::Java.Lang.Object, global::Com.Razorpay.IExternalWalletListener {

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/razorpay/ExternalWalletListener", typeof (IExternalWalletListenerInvoker));

		/// <summary>
		/// Global reference to the wrapped object's actual Java class; the method ID is looked up
		/// on it, and Dispose releases it.
		/// </summary>
		IntPtr class_ref;

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		public static new IExternalWalletListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IExternalWalletListener> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor takes the handle: a Java object that does not implement
		/// the interface is rejected, and its real class name goes into the exception message.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.razorpay.ExternalWalletListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference only while it is non-zero and then zeroes it, so a
		/// second Dispose skips the delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IExternalWalletListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference; it is promoted to a global one that
			// outlives this constructor, and the local one is then deleted.
			var class_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (class_ref);
			JNIEnv.DeleteLocalRef (class_ref);
		}

		static Delegate? cb_onExternalWalletSelected_Ljava_lang_String_Lcom_razorpay_PaymentData_;
#pragma warning disable 0169
		static Delegate GetOnExternalWalletSelected_Ljava_lang_String_Lcom_razorpay_PaymentData_Handler ()
		{
			if (cb_onExternalWalletSelected_Ljava_lang_String_Lcom_razorpay_PaymentData_ == null)
				cb_onExternalWalletSelected_Ljava_lang_String_Lcom_razorpay_PaymentData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_OnExternalWalletSelected_Ljava_lang_String_Lcom_razorpay_PaymentData_);
			return cb_onExternalWalletSelected_Ljava_lang_String_Lcom_razorpay_PaymentData_;
		}

		static void n_OnExternalWalletSelected_Ljava_lang_String_Lcom_razorpay_PaymentData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Razorpay.IExternalWalletListener __this = global::Java.Lang.Object.GetObject<global::Com.Razorpay.IExternalWalletListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java may pass a null string; the ! below performs no check, so a null still reaches
			// the implementation.
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Razorpay.PaymentData p1 = global::Java.Lang.Object.GetObject<global::Com.Razorpay.PaymentData> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.OnExternalWalletSelected (p0!, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID looked up on the first call for this invoker instance and reused on later
		/// calls.
		/// </summary>
		IntPtr id_onExternalWalletSelected_Ljava_lang_String_Lcom_razorpay_PaymentData_;
		public unsafe void OnExternalWalletSelected (string? p0, global::Com.Razorpay.PaymentData p1)
		{
			if (id_onExternalWalletSelected_Ljava_lang_String_Lcom_razorpay_PaymentData_ == IntPtr.Zero)
				id_onExternalWalletSelected_Ljava_lang_String_Lcom_razorpay_PaymentData_ = JNIEnv.GetMethodID (class_ref, "onExternalWalletSelected", "(Ljava/lang/String;Lcom/razorpay/PaymentData;)V");
			// The string goes across as a raw JValue local reference and is deleted after the Java
			// call; a null PaymentData is passed as a zero handle.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : p1.Handle);
			JNIEnv.CallVoidMethod (Handle, id_onExternalWalletSelected_Ljava_lang_String_Lcom_razorpay_PaymentData_, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

	}

	/// <summary>
	/// Holds the two callback arguments; both are set once in the constructor and can only be read
	/// afterwards.
	/// </summary>
	public class ExternalWalletEventArgs : global::System.EventArgs {

		string p0;
		global::Com.Razorpay.PaymentData p1;

		public ExternalWalletEventArgs (string p0, global::Com.Razorpay.PaymentData p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}

		public string P0 {
			get { return p0; }
		}

		public global::Com.Razorpay.PaymentData P1 {
			get { return p1; }
		}
	}
}
