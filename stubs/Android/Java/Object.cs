// Stand-in for Mono.Android's Java.Lang.Object: the managed peer of a Java object in the stand-in JVM (StandIn.Jvm).
using System;
using Android.Runtime;
using Java.Interop;
using StandIn;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));
        IntPtr _handle;

        /// <summary>A peer made from managed code: creates its Java object, of the class its type is registered as.</summary>
        public Object()
        {
            SetHandle(Jvm.NewRef(new JavaObject(Jvm.JniNameOf(GetType()))), JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>A peer of an existing Java object.</summary>
        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle != IntPtr.Zero)
            {
                SetHandle(handle, transfer);
            }
        }

        public IntPtr Handle => _handle;

        public JniObjectReference PeerReference => new JniObjectReference(_handle, JniObjectReferenceType.Global);

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => _members.ManagedPeerType;

        /// <summary>Takes its own reference to the Java object and registers as its peer.</summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            _handle = JNIEnv.NewGlobalRef(value);
            Jvm.AddPeer(Jvm.Target(value), this);
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                JNIEnv.DeleteLocalRef(value);
            }
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        /// <summary>The registered peer of the Java object, else a new one of the type its class is bound to.</summary>
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }
            var target = Jvm.Target(handle);
            var peer = Jvm.PeerOf(target);
            if (peer == null)
            {
                var type = Jvm.PeerType(Jvm.ClassNameOf(target), typeof(T));
                return (T)Activator.CreateInstance(type, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic,
                    null, new object[] { handle, transfer }, null);
            }
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                JNIEnv.DeleteLocalRef(handle);
            }
            return peer as T ?? throw new InvalidCastException("Unable to convert instance of type '" + peer.GetType() + "' to type '" + typeof(T) + "'.");
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_handle != IntPtr.Zero)
            {
                Jvm.RemovePeer(Jvm.Target(_handle), this);
                JNIEnv.DeleteGlobalRef(_handle);
                _handle = IntPtr.Zero;
            }
        }

        public static implicit operator Object(string value)
        {
            return value == null ? null : new Object(JNIEnv.NewString(value), JniHandleOwnership.TransferLocalRef);
        }

        public override string ToString()
        {
            return (_handle == IntPtr.Zero ? null : Jvm.Target(_handle) as string) ?? base.ToString();
        }
    }
}
