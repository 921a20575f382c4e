// Stand-in for Java.Interop: peer members that dispatch "name.(signature)" to the stand-in JVM's Java-side classes,
// JNI references, types and argument values.
using System;
using StandIn;

namespace Java.Interop
{
    public interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }

        JniPeerMembers JniPeerMembers { get; }
    }

    public enum JniObjectReferenceType
    {
        Invalid = 0,
        Local = 1,
        Global = 2,
        WeakGlobal = 3,
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle, JniObjectReferenceType type = JniObjectReferenceType.Invalid)
        {
            Handle = handle;
            Type = type;
        }

        public IntPtr Handle { get; }

        public JniObjectReferenceType Type { get; }

        internal static JniObjectReference Local(object target) => new JniObjectReference(Jvm.NewRef(target), JniObjectReferenceType.Local);
    }

    public sealed class JniType
    {
        public JniType(string classname)
        {
            Name = classname;
            PeerReference = new JniObjectReference(Jvm.NewRef(Jvm.Class(classname)), JniObjectReferenceType.Global);
        }

        public string Name { get; }

        public JniObjectReference PeerReference { get; }
    }

    /// <summary>One JNI argument: 8 bytes, every kind of value widened into them.</summary>
    public struct JniArgumentValue
    {
        readonly long _value;

        public JniArgumentValue(bool value) => _value = value ? 1 : 0;

        public JniArgumentValue(char value) => _value = value;

        public JniArgumentValue(int value) => _value = value;

        public JniArgumentValue(long value) => _value = value;

        public JniArgumentValue(IntPtr value) => _value = (long)value;

        public JniArgumentValue(IJavaPeerable value) => _value = value == null ? 0 : (long)value.PeerReference.Handle;
    }

    public class JniPeerMembers
    {
        JniType _type;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            StaticFields = new JniStaticFields(this);
        }

        public string JniPeerTypeName { get; }

        public Type ManagedPeerType { get; }

        public JniType JniPeerType => _type ??= new JniType(JniPeerTypeName);

        public JniInstanceMethods InstanceMethods { get; }

        public JniStaticMethods StaticMethods { get; }

        public JniStaticFields StaticFields { get; }

        public sealed unsafe class JniInstanceMethods
        {
            readonly JniPeerMembers _members;

            internal JniInstanceMethods(JniPeerMembers members) => _members = members;

            /// <summary>
            /// The parameters and signature are ignored and only an object of the Java class is
            /// allocated, whereas Java.Interop builds the object with those arguments at this step
            /// when the declaring type is not the peer type.
            /// </summary>
            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            {
                var className = declaringType == _members.ManagedPeerType ? _members.JniPeerTypeName : Jvm.JniNameOf(declaringType);
                return JniObjectReference.Local(new JavaObject(className));
            }

            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
                Jvm.Construct(_members.JniPeerTypeName, Jvm.Target(self.PeerReference.Handle), constructorSignature, Jvm.Decode(constructorSignature, (long*)parameters));
            }

            /// <summary>
            /// Nonvirtual and virtual calls take the same path here, while in Java.Interop a
            /// nonvirtual call runs the peer type's own method and not an override.
            /// </summary>
            public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Invoke(encodedMember, self, parameters);

            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Invoke(encodedMember, self, parameters);

            public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => JniObjectReference.Local(Invoke(encodedMember, self, parameters));

            public int InvokeNonvirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (int)Invoke(encodedMember, self, parameters);

            public bool InvokeNonvirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (bool)Invoke(encodedMember, self, parameters);

            public long InvokeNonvirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => (long)Invoke(encodedMember, self, parameters);

            object Invoke(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return Jvm.Invoke(_members.JniPeerTypeName, encodedMember, Jvm.Target(self.PeerReference.Handle), Jvm.Decode(encodedMember, (long*)parameters));
            }
        }

        public sealed unsafe class JniStaticMethods
        {
            readonly JniPeerMembers _members;

            internal JniStaticMethods(JniPeerMembers members) => _members = members;

            public void InvokeVoidMethod(string encodedMember, JniArgumentValue* parameters) => Invoke(encodedMember, parameters);

            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => JniObjectReference.Local(Invoke(encodedMember, parameters));

            public int InvokeInt32Method(string encodedMember, JniArgumentValue* parameters) => (int)Invoke(encodedMember, parameters);

            object Invoke(string encodedMember, JniArgumentValue* parameters)
            {
                return Jvm.Invoke(_members.JniPeerTypeName, encodedMember, null, Jvm.Decode(encodedMember, (long*)parameters));
            }
        }

        /// <summary>Static fields ("name.type") live with the Java-side class; one never set reads as null.</summary>
        public sealed class JniStaticFields
        {
            readonly JniPeerMembers _members;

            internal JniStaticFields(JniPeerMembers members) => _members = members;

            public JniObjectReference GetObjectValue(string encodedMember)
            {
                var fields = Jvm.Class(_members.JniPeerTypeName).StaticFields;
                lock (fields)
                {
                    fields.TryGetValue(encodedMember, out var value);
                    return JniObjectReference.Local(value);
                }
            }

            public void SetValue(string encodedMember, JniObjectReference value)
            {
                var fields = Jvm.Class(_members.JniPeerTypeName).StaticFields;
                lock (fields)
                {
                    fields[encodedMember] = Jvm.Target(value.Handle);
                }
            }
        }
    }
}
