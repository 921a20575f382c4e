// Stand-in for Mono.Android's Android.Runtime: binding attributes, handle ownership, JNI values and array/stream
// adapters over the stand-in JVM (StandIn.Jvm).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Java.Interop;
using StandIn;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }

        public string Signature { get; set; }

        public string Connector { get; set; }

        public bool DoNotGenerateAcw { get; set; }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    public interface IJavaObject
    {
        IntPtr Handle { get; }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    /// <summary>One JNI argument: 8 bytes, every kind of value widened into them.</summary>
    public struct JValue
    {
        readonly long _value;

        public JValue(int value) => _value = value;

        public JValue(IntPtr value) => _value = (long)value;

        public JValue(IJavaObject value) => _value = value == null ? 0 : (long)value.Handle;
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate as it is, unlike Xamarin.Android, which wraps it so that a managed
        /// exception is caught before it reaches Java.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }

    /// <summary>Copies between Java arrays and managed lists.</summary>
    public static class JavaArray<T>
    {
        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            var array = (T[])((T[])Jvm.Target(handle))?.Clone();
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                JNIEnv.DeleteLocalRef(handle);
            }
            return array;
        }

        public static IntPtr ToLocalJniHandle(IList<T> value) => value == null ? IntPtr.Zero : Jvm.NewRef(value.ToArray());
    }

    /// <summary>Hands a managed stream to Java as a java.io.InputStream.</summary>
    public static class InputStreamAdapter
    {
        public static IntPtr ToLocalJniHandle(Stream stream)
        {
            if (stream == null)
            {
                return IntPtr.Zero;
            }
            var adapter = new JavaObject("mono/android/runtime/InputStreamAdapter");
            adapter.Fields["stream"] = stream;
            return Jvm.NewRef(adapter);
        }
    }

    /// <summary>JNI functions, on the stand-in JVM's handle table.</summary>
    public static class JNIEnv
    {
        public static IntPtr NewString(string text) => text == null ? IntPtr.Zero : Jvm.NewRef(new string(text.AsSpan()));

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            var text = (string)Jvm.Target(value);
            if (transfer != JniHandleOwnership.DoNotTransfer)
            {
                DeleteLocalRef(value);
            }
            return text;
        }

        public static void DeleteLocalRef(IntPtr handle) => Jvm.DeleteRef(handle);

        public static IntPtr NewGlobalRef(IntPtr handle) => Jvm.NewRef(Jvm.Target(handle));

        public static void DeleteGlobalRef(IntPtr handle) => Jvm.DeleteRef(handle);

        public static IntPtr GetObjectClass(IntPtr handle) => Jvm.NewRef(Jvm.Class(Jvm.ClassNameOf(Jvm.Target(handle))));

        public static bool IsInstanceOf(IntPtr handle, IntPtr klass) => Jvm.IsInstanceOf(Jvm.Target(handle), ((JavaClass)Jvm.Target(klass)).Name);

        public static string GetClassNameFromInstance(IntPtr handle) => Jvm.ClassNameOf(Jvm.Target(handle)).Replace('/', '.');

        /// <summary>
        /// The class handle is ignored and nothing is looked up, so an unknown name or signature is
        /// not rejected here, whereas JNI's GetMethodID fails with NoSuchMethodError.
        /// </summary>
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature) => Jvm.MethodId(name, signature);

        public static unsafe void CallVoidMethod(IntPtr handle, IntPtr methodId, JValue* args)
        {
            var (name, signature) = Jvm.Method(methodId);
            Jvm.Call(Jvm.Target(handle), name, signature, Jvm.Decode(signature, (long*)args));
        }

        public static IntPtr StartCreateInstance(string jniClassName, string signature) => Jvm.NewRef(new JavaObject(jniClassName));

        public static void FinishCreateInstance(IntPtr instance, string signature)
        {
            var target = Jvm.Target(instance);
            Jvm.Construct(Jvm.ClassNameOf(target), target, signature, Array.Empty<object>());
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value) => value == null ? IntPtr.Zero : Jvm.NewRef(Jvm.Target(value.Handle));

        public static IntPtr NewArray<T>(T[] array) => array == null ? IntPtr.Zero : Jvm.NewRef(array.Clone());

        public static void CopyArray<T>(IntPtr src, T[] dest) => Array.Copy((Array)Jvm.Target(src), dest, dest.Length);
    }
}
