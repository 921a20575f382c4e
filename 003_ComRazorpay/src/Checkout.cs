/*
 * Lets C# code use a Java checkout fragment class and its nested builder through JNI. Most methods
 * put their arguments in a stack-allocated JniArgumentValue array and call the Java method named
 * by a name-plus-signature string through a static _members table, one table per class. Calls also
 * run from Java to C# for onError, onSuccess and the four builder methods. Java invokes a static
 * n_ callback, obtained lazily through the Get*Handler method named in the Register attribute,
 * which finds the managed peer and calls the virtual C# method. Object arguments cross as raw
 * handles, or zero for null, and are kept reachable with GC.KeepAlive. Strings become local Java
 * strings that finally blocks delete.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Razorpay {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.razorpay']/class[@name='Checkout']"
	[global::Android.Runtime.Register ("com/razorpay/Checkout", DoNotGenerateAcw=true)]
	public partial class Checkout : global::Android.App.Fragment {
		[global::Android.Runtime.Register ("INCOMPATIBLE_PLUGIN")]
		public const int IncompatiblePlugin = (int) 7;

		[global::Android.Runtime.Register ("INVALID_OPTIONS")]
		public const int InvalidOptions = (int) 3;

		[global::Android.Runtime.Register ("NETWORK_ERROR")]
		public const int NetworkError = (int) 2;

		[global::Android.Runtime.Register ("PAYMENT_CANCELED")]
		public const int PaymentCanceled = (int) 0;

		[global::Android.Runtime.Register ("TELVENIA_REQUEST_CODE")]
		public const int TelveniaRequestCode = (int) 62442;

		[global::Android.Runtime.Register ("TLS_ERROR")]
		public const int TlsError = (int) 6;
		/// <summary>
		/// Cached callback delegates for the two overridable listener methods; each stays null
		/// until its Get*Handler method first runs, and the same delegate is returned on every
		/// later request.
		/// </summary>
		static Delegate cb_onError_ILjava_lang_String_;
		static Delegate cb_onSuccess_Ljava_lang_String_;

		/// <summary>
		/// Peer-member table for the Java class named here; every Java call below looks up its
		/// method by the name-plus-signature string, so those strings must match the Java
		/// declaration exactly for the lookup to succeed.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/razorpay/Checkout", typeof (Checkout));

		/// <summary>
		/// Raw handle of the bound Java class object; the new modifier hides the Fragment base's
		/// class_ref, so references from inside this class resolve to the checkout class rather
		/// than Fragment.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and the managed type this wrapper
		/// binds, which the base Java object machinery compares against the runtime type of an
		/// instance when dispatching.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an already existing Java object; transfer states whether
		/// this wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		protected Checkout (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Checkout ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor was given a zero handle, so a non-zero Handle here means a Java
			// object is already attached to this peer and creating another one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() is passed so that a managed subclass can be matched to its own
				// registered Java class; SetHandle takes ownership of the new local reference
				// before FinishCreateInstance runs the no-argument Java constructor on it.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Static call, so no instance is needed; a null context is sent to Java as a null
		/// reference.
		/// </summary>
		[global::Android.Runtime.Register ("clearUserData", "(Landroid/content/Context;)V", "")]
		public static unsafe void ClearUserData (global::Android.Content.Context p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.StaticMethods.InvokeVoidMethod ("clearUserData.(Landroid/content/Context;)V", __args);
			} finally {
				// Keeps the context wrapper reachable until the Java call returns, so its handle
				// cannot be released by collection while Java is still using it.
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Forwards an activity result to the static Java handler: p1 and p2 go across as plain
		/// ints, while the Activity, Intent and both listeners go as handles, zero for any null.
		/// Both listener arguments are cast to Java.Lang.Object, so any non-null listener must
		/// derive from that class for the cast to succeed.
		/// </summary>
		[global::Android.Runtime.Register ("handleActivityResult", "(Landroid/app/Activity;IILandroid/content/Intent;Lcom/razorpay/PaymentResultWithDataListener;Lcom/razorpay/ExternalWalletListener;)V", "")]
		public static unsafe void HandleActivityResult (global::Android.App.Activity p0, int p1, int p2, global::Android.Content.Intent p3, global::Com.Razorpay.IPaymentResultWithDataListener p4, global::Com.Razorpay.IExternalWalletListener p5)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				__args [4] = new JniArgumentValue (p4 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
				__args [5] = new JniArgumentValue (p5 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p5).Handle);
				_members.StaticMethods.InvokeVoidMethod ("handleActivityResult.(Landroid/app/Activity;IILandroid/content/Intent;Lcom/razorpay/PaymentResultWithDataListener;Lcom/razorpay/ExternalWalletListener;)V", __args);
			} finally {
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p3);
				global::System.GC.KeepAlive (p4);
				global::System.GC.KeepAlive (p5);
			}
		}

		/// <summary>
		/// Requested by the runtime when it registers native methods for a managed subclass; the
		/// delegate around n_OnError_ILjava_lang_String_ is built once and then reused.
		/// </summary>
		static Delegate GetOnError_ILjava_lang_String_Handler ()
		{
			if (cb_onError_ILjava_lang_String_ == null)
				cb_onError_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnError_ILjava_lang_String_);
			return cb_onError_ILjava_lang_String_;
		}

		/// <summary>
		/// Java's onError lands here: the existing managed peer is looked up from the Java this
		/// pointer without taking ownership, the Java string is copied into a C# string, and the
		/// virtual call lets a C# override run.
		/// </summary>
		static void n_OnError_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Razorpay.Checkout __this = global::Java.Lang.Object.GetObject<global::Com.Razorpay.Checkout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer)!;
			__this.OnError (p0, p1);
		}

		[global::Android.Runtime.Register ("onError", "(ILjava/lang/String;)V", "GetOnError_ILjava_lang_String_Handler")]
		public virtual unsafe void OnError (int p0, string? p1)
		{
			// The message becomes a new local Java string, zero for null, and the finally block
			// deletes it whether the Java call returns normally or throws.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				// Uses the virtual invoke path because OnError can be overridden in C#, unlike
				// Open and the setters, which use nonvirtual calls.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onError.(ILjava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Same lazy, create-once caching as the onError handler, for the single-string onSuccess
		/// callback.
		/// </summary>
		static Delegate GetOnSuccess_Ljava_lang_String_Handler ()
		{
			if (cb_onSuccess_Ljava_lang_String_ == null)
				cb_onSuccess_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnSuccess_Ljava_lang_String_);
			return cb_onSuccess_Ljava_lang_String_;
		}

		/// <summary>
		/// Java's onSuccess arrives here; the Java string is copied without taking ownership of its
		/// reference, then the virtual OnSuccess runs on the managed peer.
		/// </summary>
		static void n_OnSuccess_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Razorpay.Checkout __this = global::Java.Lang.Object.GetObject<global::Com.Razorpay.Checkout> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.OnSuccess (p0);
		}

		[global::Android.Runtime.Register ("onSuccess", "(Ljava/lang/String;)V", "GetOnSuccess_Ljava_lang_String_Handler")]
		public virtual unsafe void OnSuccess (string? p0)
		{
			// Local Java string created from p0, zero for null, and always deleted in the finally
			// block after the call.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("onSuccess.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Passes the Activity and the JSONObject options as handles, zero for null; the nonvirtual
		/// call always runs the Java open defined on this class, matching that this C# method is
		/// not virtual.
		/// </summary>
		[global::Android.Runtime.Register ("open", "(Landroid/app/Activity;Lorg/json/JSONObject;)V", "")]
		public unsafe void Open (global::Android.App.Activity p0, global::Org.Json.JSONObject p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("open.(Landroid/app/Activity;Lorg/json/JSONObject;)V", this, __args);
			} finally {
				// Both wrappers must stay reachable until Java has finished with their handles.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Static Java call taking only a context; like ClearUserData it needs no Checkout
		/// instance.
		/// </summary>
		[global::Android.Runtime.Register ("preload", "(Landroid/content/Context;)V", "")]
		public static unsafe void Preload (global::Android.Content.Context p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.StaticMethods.InvokeVoidMethod ("preload.(Landroid/content/Context;)V", __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// The bool is sent as a JNI boolean; nothing is allocated, so the finally block has
		/// nothing to release.
		/// </summary>
		[global::Android.Runtime.Register ("setFullScreenDisable", "(Z)V", "")]
		public unsafe void SetFullScreenDisable (bool p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setFullScreenDisable.(Z)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// p0 is passed to Java unchanged as an int.
		/// </summary>
		[global::Android.Runtime.Register ("setImage", "(I)V", "")]
		public unsafe void SetImage (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setImage.(I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// The Java method name here is setKeyID, while the builder's is setKeyId; each signature
		/// string must keep the exact case of its own Java class.
		/// </summary>
		[global::Android.Runtime.Register ("setKeyID", "(Ljava/lang/String;)V", "")]
		public unsafe void SetKeyID (string? p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setKeyID.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Marked obsolete; the call itself follows the same create, pass and delete string pattern
		/// as SetKeyID, against the setPublicKey Java method.
		/// </summary>
		[global::System.Obsolete (@"deprecated")]
		[global::Android.Runtime.Register ("setPublicKey", "(Ljava/lang/String;)V", "")]
		public unsafe void SetPublicKey (string? p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("setPublicKey.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.razorpay']/class[@name='Checkout.Builder']"
		[global::Android.Runtime.Register ("com/razorpay/Checkout$Builder", DoNotGenerateAcw=true)]
		public partial class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Callback delegate caches for the four overridable builder methods, each filled on
			/// first request by its Get*Handler method.
			/// </summary>
			static Delegate cb_build;
			static Delegate cb_disableFullscreen_Z;
			static Delegate cb_setImage_I;
			static Delegate cb_setKeyId_Ljava_lang_String_;

			/// <summary>
			/// Separate peer-member table for the nested Java class; the $ form is the JNI name of
			/// a nested class, so lookups here resolve against the builder and not the outer
			/// checkout class.
			/// </summary>
			static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/razorpay/Checkout$Builder", typeof (Builder));

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.Register (".ctor", "()V", "")]
			public unsafe Builder ()
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Same guard as the outer constructor: a handle already attached to this peer
				// means no second Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Called by Java when build() runs on an object with a managed peer; the returned
			/// Checkout wrapper is turned into a new local JNI reference, which becomes the native
			/// method's return value.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Razorpay.Checkout.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Razorpay.Checkout.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}

			[global::Android.Runtime.Register ("build", "()Lcom/razorpay/Checkout;", "GetBuildHandler")]
			public virtual unsafe global::Com.Razorpay.Checkout Build ()
			{
				try {
					// The returned local reference goes to GetObject with TransferLocalRef, so the
					// wrapper takes it over; a zero handle gives back null.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("build.()Lcom/razorpay/Checkout;", this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Razorpay.Checkout> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static Delegate GetDisableFullscreen_ZHandler ()
			{
				if (cb_disableFullscreen_Z == null)
					cb_disableFullscreen_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_L) n_DisableFullscreen_Z);
				return cb_disableFullscreen_Z;
			}

			static IntPtr n_DisableFullscreen_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::Com.Razorpay.Checkout.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Razorpay.Checkout.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The Java boolean arrives already converted to a C# bool; the resulting builder
				// is handed back to Java as a local handle.
				return JNIEnv.ToLocalJniHandle (__this.DisableFullscreen (p0));
			}

			[global::Android.Runtime.Register ("disableFullscreen", "(Z)Lcom/razorpay/Checkout$Builder;", "GetDisableFullscreen_ZHandler")]
			public virtual unsafe global::Com.Razorpay.Checkout.Builder DisableFullscreen (bool p0)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (p0);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("disableFullscreen.(Z)Lcom/razorpay/Checkout$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Razorpay.Checkout.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static Delegate GetSetImage_IHandler ()
			{
				if (cb_setImage_I == null)
					cb_setImage_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_SetImage_I);
				return cb_setImage_I;
			}

			static IntPtr n_SetImage_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::Com.Razorpay.Checkout.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Razorpay.Checkout.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The int argument is forwarded unchanged, and the resulting builder is returned
				// to Java as a local handle.
				return JNIEnv.ToLocalJniHandle (__this.SetImage (p0));
			}

			[global::Android.Runtime.Register ("setImage", "(I)Lcom/razorpay/Checkout$Builder;", "GetSetImage_IHandler")]
			public virtual unsafe global::Com.Razorpay.Checkout.Builder SetImage (int p0)
			{
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (p0);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setImage.(I)Lcom/razorpay/Checkout$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Razorpay.Checkout.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static Delegate GetSetKeyId_Ljava_lang_String_Handler ()
			{
				if (cb_setKeyId_Ljava_lang_String_ == null)
					cb_setKeyId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SetKeyId_Ljava_lang_String_);
				return cb_setKeyId_Ljava_lang_String_;
			}

			static IntPtr n_SetKeyId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Razorpay.Checkout.Builder __this = global::Java.Lang.Object.GetObject<global::Com.Razorpay.Checkout.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// The Java string is copied without taking ownership; the ! operator performs no
				// check, so a Java null still reaches SetKeyId as null.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetKeyId (p0));
				return __ret;
			}

			[global::Android.Runtime.Register ("setKeyId", "(Ljava/lang/String;)Lcom/razorpay/Checkout$Builder;", "GetSetKeyId_Ljava_lang_String_Handler")]
			public virtual unsafe global::Com.Razorpay.Checkout.Builder SetKeyId (string? p0)
			{
				// Local Java string created from p0 and deleted in the finally block, after the
				// returned builder has already been wrapped.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("setKeyId.(Ljava/lang/String;)Lcom/razorpay/Checkout$Builder;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Razorpay.Checkout.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

		}
	}
}
