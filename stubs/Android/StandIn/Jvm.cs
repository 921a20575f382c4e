// Stand-in for the Java VM behind JNI: a handle table of references to Java objects, strings, arrays and
// classes; the Java-side classes (by JNI name); and calls between Java and managed peers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Runtime;

namespace StandIn
{
    /// <summary>A Java object: its class and its fields.</summary>
    internal sealed class JavaObject
    {
        public JavaObject(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }

        public Dictionary<string, object> Fields { get; } = new Dictionary<string, object>();
    }

    /// <summary>A Java class: the members its Java-side stand-in defines ("name.(signature)ret") and its static fields.</summary>
    internal sealed class JavaClass
    {
        public JavaClass(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public Dictionary<string, Func<JavaObject, object[], object>> Methods { get; } = new Dictionary<string, Func<JavaObject, object[], object>>();

        public Dictionary<string, object> StaticFields { get; } = new Dictionary<string, object>();
    }

    internal static class Jvm
    {
        /// <summary>
        /// Unlike a real JNIEnv pointer, which points at a table of JNI functions, this is a fixed
        /// value that is never dereferenced; it only fills the first argument when a native method
        /// is called.
        /// </summary>
        static readonly IntPtr JniEnvPointer = (IntPtr)1;
        static readonly object _lock = new object();
        static readonly Dictionary<IntPtr, object> _refs = new Dictionary<IntPtr, object>();
        static readonly Dictionary<object, Java.Lang.Object> _peers = new Dictionary<object, Java.Lang.Object>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<string, JavaClass> _classes = new Dictionary<string, JavaClass>();
        static readonly List<(string Name, string Signature)> _methodIds = new List<(string, string)>();
        static long _next = 0x10000;

        static Jvm()
        {
            RazorpayCheckout.Define();
        }

        #region References

        /// <summary>
        /// Local and global references are not told apart: each is one entry in a single table,
        /// numbered upward in steps of 8, and it lasts until DeleteRef. A real JVM would free a
        /// native method's local references when the method returns.
        /// </summary>
        public static IntPtr NewRef(object target)
        {
            if (target == null)
            {
                return IntPtr.Zero;
            }
            lock (_lock)
            {
                _next += 8;
                _refs[(IntPtr)_next] = target;
                return (IntPtr)_next;
            }
        }

        public static object Target(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
            {
                return null;
            }
            lock (_lock)
            {
                return _refs.TryGetValue(handle, out var target) ? target : throw new ArgumentException("Invalid JNI reference 0x" + handle.ToString("x"));
            }
        }

        public static void DeleteRef(IntPtr handle)
        {
            lock (_lock)
            {
                _refs.Remove(handle);
            }
        }

        public static Java.Lang.Object PeerOf(object target)
        {
            lock (_lock)
            {
                return target != null && _peers.TryGetValue(target, out var peer) ? peer : null;
            }
        }

        public static void AddPeer(object target, Java.Lang.Object peer)
        {
            lock (_lock)
            {
                _peers.TryAdd(target, peer);
            }
        }

        public static void RemovePeer(object target, Java.Lang.Object peer)
        {
            lock (_lock)
            {
                if (target != null && PeerOf(target) == peer)
                {
                    _peers.Remove(target);
                }
            }
        }

        #endregion

        #region Classes

        public static JavaClass Class(string name)
        {
            lock (_lock)
            {
                if (!_classes.TryGetValue(name, out var javaClass))
                {
                    _classes[name] = javaClass = new JavaClass(name);
                }
                return javaClass;
            }
        }

        /// <summary>
        /// Any other target, such as a boxed primitive or an array, reports java/lang/Object here,
        /// whereas a real JVM gives each array type its own class.
        /// </summary>
        public static string ClassNameOf(object target) => target switch
        {
            JavaObject o => o.ClassName,
            string => "java/lang/String",
            JavaClass => "java/lang/Class",
            _ => "java/lang/Object",
        };

        /// <summary>The JNI name of a managed type: its [Register] name, else one made from its namespace and name.</summary>
        public static string JniNameOf(Type type)
        {
            var register = type.GetCustomAttribute<RegisterAttribute>(false);
            if (register != null)
            {
                return register.Name;
            }
            if (type.DeclaringType != null)
            {
                return JniNameOf(type.DeclaringType) + "$" + type.Name;
            }
            return string.IsNullOrEmpty(type.Namespace) ? type.Name : type.Namespace.ToLowerInvariant().Replace('.', '/') + "/" + type.Name;
        }

        /// <summary>
        /// Unlike a real JVM, this walks no Java superclass chain. Apart from null and
        /// java/lang/Object, a match needs the exact class name or a [Register] name on the managed
        /// peer's types.
        /// </summary>
        public static bool IsInstanceOf(object target, string className)
        {
            if (target == null || className == "java/lang/Object" || ClassNameOf(target) == className)
            {
                return true;
            }
            var peer = PeerOf(target);
            return peer != null && TypesOf(peer.GetType()).Any(t => JniNameOf(t) == className);
        }

        /// <summary>The managed type to wrap a Java object of this class as T: for an interface its invoker, else the
        /// type whose [Register] name is the class name (in an assembly that binds Java), else T itself.</summary>
        public static Type PeerType(string className, Type wanted)
        {
            if (wanted.IsInterface)
            {
                return wanted.Assembly.GetType(wanted.GetCustomAttribute<RegisterAttribute>(false).Connector, true);
            }
            var stubs = typeof(Jvm).Assembly.GetName().Name;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly != typeof(Jvm).Assembly && !assembly.GetReferencedAssemblies().Any(a => a.Name == stubs))
                {
                    continue;
                }
                foreach (var type in assembly.GetTypes())
                {
                    if (!type.IsAbstract && wanted.IsAssignableFrom(type) && type.GetCustomAttribute<RegisterAttribute>(false)?.Name == className)
                    {
                        return type;
                    }
                }
            }
            return wanted.IsAbstract ? throw new NotSupportedException("No managed type for Java class " + className) : wanted;
        }

        static IEnumerable<Type> TypesOf(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                yield return t;
            }
            foreach (var i in type.GetInterfaces())
            {
                yield return i;
            }
        }

        #endregion

        #region Calls

        /// <summary>
        /// Ids start at 1 and are never freed, and every lookup appends a new one. The id keeps
        /// only the name and signature, not the class, so Call finds the body by the target's own
        /// class.
        /// </summary>
        public static IntPtr MethodId(string name, string signature)
        {
            lock (_lock)
            {
                _methodIds.Add((name, signature));
                return (IntPtr)_methodIds.Count;
            }
        }

        public static (string Name, string Signature) Method(IntPtr methodId)
        {
            lock (_lock)
            {
                return _methodIds[(int)methodId - 1];
            }
        }

        /// <summary>The type codes of a signature's parameters ('L' for any reference); takes "(..)R" or "name.(..)R".</summary>
        static List<char> Parameters(string signature)
        {
            var codes = new List<char>();
            for (int i = signature.IndexOf('(') + 1; signature[i] != ')'; i++)
            {
                char code = signature[i];
                if (code == '[')
                {
                    while (signature[i] == '[')
                    {
                        i++;
                    }
                    if (signature[i] == 'L')
                    {
                        i = signature.IndexOf(';', i);
                    }
                    code = 'L';
                }
                else if (code == 'L')
                {
                    i = signature.IndexOf(';', i);
                }
                codes.Add(code);
            }
            return codes;
        }

        /// <summary>Reads JNI argument values (8 bytes each) as Java values: primitives boxed, references as their targets.</summary>
        public static unsafe object[] Decode(string signature, long* args)
        {
            var codes = Parameters(signature);
            var values = new object[codes.Count];
            for (int i = 0; i < values.Length; i++)
            {
                long raw = args[i];
                values[i] = codes[i] switch
                {
                    'Z' => (byte)raw != 0,
                    'B' => (sbyte)raw,
                    'C' => (char)raw,
                    'S' => (short)raw,
                    'I' => (int)raw,
                    'J' => raw,
                    'F' => BitConverter.Int32BitsToSingle((int)raw),
                    'D' => BitConverter.Int64BitsToDouble(raw),
                    _ => Target((IntPtr)raw),
                };
            }
            return values;
        }

        /// <summary>Runs a member that the Java-side stand-in of the class defines.</summary>
        public static object Invoke(string className, string member, object self, object[] args)
        {
            Func<JavaObject, object[], object> body;
            lock (_lock)
            {
                Class(className).Methods.TryGetValue(member, out body);
            }
            if (body == null)
            {
                throw new NotSupportedException("Java method " + className + "." + member + " is not part of this stand-in.");
            }
            return body(self as JavaObject, args);
        }

        /// <summary>Runs a Java constructor: the Java-side stand-in's, if its class defines one.</summary>
        public static void Construct(string className, object self, string signature, object[] args)
        {
            bool defined;
            lock (_lock)
            {
                defined = Class(className).Methods.ContainsKey("<init>." + signature);
            }
            if (defined)
            {
                Invoke(className, "<init>." + signature, self, args);
            }
        }

        /// <summary>Java calls an instance method on an object: its Java-side class runs it if it defines it; else the
        /// object's managed peer does, through the connector that a [Register] of its type or of an interface it
        /// implements names, as Xamarin.Android registers native methods.</summary>
        public static object Call(object target, string name, string signature, params object[] args)
        {
            var className = ClassNameOf(target);
            bool defined;
            lock (_lock)
            {
                defined = Class(className).Methods.ContainsKey(name + "." + signature);
            }
            if (defined)
            {
                return Invoke(className, name + "." + signature, target, args);
            }
            var peer = PeerOf(target);
            var handler = peer == null ? null : Connector(peer.GetType(), name, signature);
            if (handler == null)
            {
                throw new NotSupportedException("Java method " + className + "." + name + signature + " has no implementation.");
            }
            var codes = Parameters(signature);
            var locals = new List<IntPtr> { NewRef(target) };
            var native = new object[args.Length + 2];
            native[0] = JniEnvPointer;
            native[1] = locals[0];
            for (int i = 0; i < args.Length; i++)
            {
                native[i + 2] = args[i];
                if (codes[i] == 'L')
                {
                    var handle = NewRef(args[i]);
                    locals.Add(handle);
                    native[i + 2] = handle;
                }
            }
            try
            {
                return handler.DynamicInvoke(native);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                foreach (var handle in locals)
                {
                    DeleteRef(handle);
                }
            }
        }

        static Delegate Connector(Type type, string name, string signature)
        {
            foreach (var t in TypesOf(type))
            {
                foreach (var method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var register = method.GetCustomAttribute<RegisterAttribute>(false);
                    if (register == null || register.Name != name || register.Signature != signature || string.IsNullOrEmpty(register.Connector))
                    {
                        continue;
                    }
                    // "GetXHandler" on the declaring type, or "GetXHandler:Namespace.Type, Assembly".
                    var parts = register.Connector.Split(':', 2);
                    var handlerType = parts.Length == 1 ? t : Type.GetType(parts[1], true);
                    var getHandler = handlerType.GetMethod(parts[0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                    return (Delegate)getHandler.Invoke(null, null);
                }
            }
            return null;
        }

        #endregion
    }
}
