// Stands in for the Java VM behind JNI: Java classes and objects held in managed code, each class answering its
// constructors ("<init>.signature"), methods and static fields by "name.signature".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace StandIn
{
    public delegate object JavaMember(JavaObject self, object[] args);

    public sealed class JavaClass
    {
        public JavaClass(string name, JavaClass super)
        {
            Name = name;
            Super = super;
        }

        public string Name { get; }
        public JavaClass Super { get; }
        public Dictionary<string, JavaMember> Members { get; } = new Dictionary<string, JavaMember>();

        public JavaMember Find(string id)
        {
            for (var c = this; c != null; c = c.Super)
                if (c.Members.TryGetValue(id, out var member))
                    return member;
            // A missing member throws a .NET MissingMethodException whose message starts with the
            // Java error name, where a real JVM raises java.lang.NoSuchMethodError itself.
            throw new MissingMethodException("java.lang.NoSuchMethodError: " + Name + "." + id);
        }
    }

    // A Java object: its class and fields. Strings are .NET strings and java.util.List is List<object>.
    public sealed class JavaObject
    {
        public JavaObject(JavaClass javaClass)
        {
            Class = javaClass;
        }

        public JavaClass Class { get; }
        public Dictionary<string, object> Fields { get; } = new Dictionary<string, object>();
        internal Java.Lang.Object Peer { get; set; }

        public object this[string field]
        {
            get { return Fields.TryGetValue(field, out var value) ? value : null; }
            set { Fields[field] = value; }
        }
    }

    public static class JavaVM
    {
        static readonly Dictionary<string, JavaClass> classes = new Dictionary<string, JavaClass>();
        static readonly Dictionary<string, Type> peerTypes = new Dictionary<string, Type>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();

        static JavaVM()
        {
            // Unlike the real java.lang.Object, the root class here has only a no-op constructor.
            // Methods such as toString or hashCode are not found on it or on classes that don't
            // define them.
            Define("java/lang/Object", null).Members["<init>.()V"] = (o, a) => null;
            AndroidClasses.Define();
            LocationSdk.Define();
        }

        // Bean members are named by id: getX/isX read field x; setX writes it and returns the object when it isn't void (builders).
        public static JavaClass Define(string name, string super, params string[] beans)
        {
            var c = new JavaClass(name, super == null ? null : FindClass(super));
            classes[name] = c;
            foreach (var id in beans)
            {
                var method = id.Substring(0, id.IndexOf('.'));
                var returns = id.Substring(id.IndexOf(')') + 1);
                var prefix = method.StartsWith("is") ? 2 : 3;
                var field = char.ToLowerInvariant(method[prefix]) + method.Substring(prefix + 1);
                if (method.StartsWith("set"))
                    c.Members[id] = (o, a) => { o[field] = a[0]; return returns == "V" ? null : o; };
                else
                    c.Members[id] = (o, a) => o[field] ?? (returns == "I" ? 0 : returns == "J" ? 0L : returns == "Z" ? false : null);
            }
            return c;
        }

        public static JavaClass FindClass(string name)
        {
            // An unknown class throws a .NET TypeLoadException whose message starts with the Java
            // error name, where a real JVM raises java.lang.NoClassDefFoundError.
            return classes.TryGetValue(name, out var c) ? c : throw new TypeLoadException("java.lang.NoClassDefFoundError: " + name);
        }

        public static JavaObject New(string className, string signature = "()V", params object[] args)
        {
            var o = new JavaObject(FindClass(className));
            o.Class.Find("<init>." + signature)(o, args);
            return o;
        }

        // An object made on the Java side with its fields set, as its constructor would.
        public static JavaObject Make(string className, params object[] fields)
        {
            var o = new JavaObject(FindClass(className));
            for (var i = 0; i < fields.Length; i += 2)
                o[(string) fields[i]] = fields[i + 1];
            return o;
        }

        internal static unsafe object[] Decode(string id, JniArgumentValue* args)
        {
            var values = new List<object>();
            for (int i = id.IndexOf('(') + 1, n = 0; i > 0 && id[i] != ')'; i++, n++)
            {
                // Only int, long, boolean and object arguments are read. Other JNI primitive types
                // and arrays, which a real VM accepts, throw NotSupportedException here.
                switch (id[i])
                {
                    case 'I': values.Add(args[n].I); break;
                    case 'J': values.Add(args[n].J); break;
                    case 'Z': values.Add(args[n].Z != 0); break;
                    case 'L': values.Add(JNIEnv.Target(args[n].L)); i = id.IndexOf(';', i); break;
                    default: throw new NotSupportedException("JNI type " + id[i] + " in " + id);
                }
            }
            return values.ToArray();
        }

        // A call made on the Java side. When the object's managed peer overrides the bound method, the call goes to the
        // override through the method's connector, as a Java callable wrapper would do; otherwise to the Java class.
        public static object Call(JavaObject self, string id, params object[] args)
        {
            var connector = self.Peer == null ? null : Connector(self.Peer.GetType(), id);
            if (connector == null)
                return self.Class.Find(id)(self, args);
            var locals = new List<IntPtr>();
            var types = connector.Method.GetParameters().Skip(2).Select(p => p.ParameterType).ToArray();
            var values = new List<object> { IntPtr.Zero, JNIEnv.NewLocalRef(self) };
            values.AddRange(args.Select((a, i) => types[i] == typeof(IntPtr) ? JNIEnv.NewLocalRef(a) : a));
            locals.AddRange(values.Skip(1).OfType<IntPtr>());
            try
            {
                var result = connector.DynamicInvoke(values.ToArray());
                if (!(result is IntPtr handle))
                    return result;
                var value = JNIEnv.Target(handle);
                JNIEnv.DeleteLocalRef(handle);
                return value;
            }
            finally
            {
                locals.ForEach(JNIEnv.DeleteLocalRef);
            }
        }

        static Delegate Connector(Type type, string id)
        {
            for (var t = type; t != typeof(Java.Lang.Object); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    var r = m.GetCustomAttribute<RegisterAttribute>(false);
                    if (r == null || r.Name + "." + r.Signature != id)
                        continue;
                    if (type.GetMethod(m.Name, m.GetParameters().Select(p => p.ParameterType).ToArray()).DeclaringType == t)
                        return null;
                    return (Delegate) t.GetMethod(r.Connector, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, null);
                }
            }
            return null;
        }

        // The managed type for a Java object: the nearest registered class along its Java superclasses that fits the
        // requested type, else the requested type itself (its Invoker when it is an interface or abstract).
        internal static Type PeerType(object target, Type type)
        {
            for (var c = (target as JavaObject)?.Class; c != null; c = c.Super)
                if (ManagedType(c.Name) is Type t && type.IsAssignableFrom(t))
                    return t;
            return type.IsInterface || type.IsAbstract ? type.Assembly.GetType(type.FullName + "Invoker", true) : type;
        }

        static Type ManagedType(string javaName)
        {
            lock (peerTypes)
            {
                foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (!scanned.Add(a) || (a != typeof(JavaVM).Assembly && a.GetReferencedAssemblies().All(n => n.Name != "Mono.Android")))
                        continue;
                    foreach (var t in a.GetTypes())
                        if (!t.IsInterface && !t.IsAbstract && t.GetCustomAttribute<RegisterAttribute>(false) is RegisterAttribute r)
                            peerTypes[r.Name] = t;
                }
                return peerTypes.TryGetValue(javaName, out var type) ? type : null;
            }
        }
    }
}
