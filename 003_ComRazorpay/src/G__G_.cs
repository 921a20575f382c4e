/*
 * Makes a Java FilterInputStream subclass usable from C#. The constructor turns a .NET Stream, an
 * int, a byte array and an array of byte arrays into Java values and creates the Java instance.
 * The stream methods each forward to the Java implementation with a nonvirtual JNI call. Byte
 * arrays are copied into new Java arrays before a call and copied back into the caller's arrays
 * afterwards, so data Java writes into them shows up in C#.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Razorpay {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.razorpay']/class[@name='G$G$']"
	[global::Android.Runtime.Register ("com/razorpay/G__G_", DoNotGenerateAcw=true)]
	public sealed partial class G__G_ : global::Java.IO.FilterInputStream {

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/razorpay/G__G_", typeof (G__G_));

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

		/// <summary>
		/// Wrap constructor for existing Java instances; it is internal and the class is sealed, so
		/// no managed subclass can add its own peer.
		/// </summary>
		internal G__G_ (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Ljava/io/InputStream;I[B[[B)V", "")]
		public unsafe G__G_ (global::System.IO.Stream? p0, int p1, byte[]? p2, byte[][]? p3)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// InputStreamAdapter gives a local Java InputStream reference for the .NET Stream; it
			// is deleted in the finally block once construction is done.
			IntPtr native_p0 = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (p0);
			// p2 becomes a new Java byte array and p3 a Java array of byte arrays, each row its
			// own Java array; null inputs become null references.
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			IntPtr native_p3 = JNIEnv.NewArray<byte[]> (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				// Both the create and finish steps receive the same argument array, so the Java
				// constructor sees all four converted values.
				var __o = _members.InstanceMethods.StartCreateInstance ("(Ljava/io/InputStream;I[B[[B)V", GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/io/InputStream;I[B[[B)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p2 != null) {
					// After construction the Java contents are copied back into p2 and p3, so
					// changes the Java constructor made to those arrays reach the caller; for null
					// inputs the copy and delete are skipped.
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
				}
				if (p3 != null) {
					JNIEnv.CopyArray<byte[]> (native_p3, p3);
					JNIEnv.DeleteLocalRef (native_p3);
				}
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p2);
				global::System.GC.KeepAlive (p3);
			}
		}

		[global::Android.Runtime.Register ("available", "()I", "")]
		public override unsafe int Available ()
		{
			try {
				// Nonvirtual call: the class is sealed, so this class's Java implementation is the
				// one that runs.
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method ("available.()I", this, null);
				return __rm;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("close", "()V", "")]
		public override unsafe void Close ()
		{
			try {
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("close.()V", this, null);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("mark", "(I)V", "")]
		public override unsafe void Mark (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("mark.(I)V", this, __args);
			} finally {
			}
		}

		[global::Android.Runtime.Register ("markSupported", "()Z", "")]
		public override unsafe bool MarkSupported ()
		{
			try {
				bool __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod ("markSupported.()Z", this, null);
				return __rm;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("read", "()I", "")]
		public override unsafe int Read ()
		{
			try {
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method ("read.()I", this, null);
				return __rm;
			} finally {
			}
		}

		[global::Android.Runtime.Register ("read", "([B)I", "")]
		public override unsafe int Read (byte[]? p0)
		{
			// Java fills a fresh copy of p0, and the finally block copies that copy back into p0,
			// so bytes read on the Java side reach the caller; the return value is the count Java
			// reports, or -1 at end of stream.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method ("read.([B)I", this, __args);
				return __rm;
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("read", "([BII)I", "")]
		public override unsafe int Read (byte[]? p0, int p1, int p2)
		{
			// p1 and p2 are passed unchanged as offset and count into the Java copy; the whole
			// array is still copied in and out, whatever the count read.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method ("read.([BII)I", this, __args);
				return __rm;
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				global::System.GC.KeepAlive (p0);
			}
		}

		[global::Android.Runtime.Register ("reset", "()V", "")]
		public override unsafe void Reset ()
		{
			try {
				_members.InstanceMethods.InvokeNonvirtualVoidMethod ("reset.()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// The long crosses as a JNI long; the result is the number of bytes Java reports as
		/// skipped, which can be less than p0.
		/// </summary>
		[global::Android.Runtime.Register ("skip", "(J)J", "")]
		public override unsafe long Skip (long p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				long __rm = _members.InstanceMethods.InvokeNonvirtualInt64Method ("skip.(J)J", this, __args);
				return __rm;
			} finally {
			}
		}
	}
}
