// Stands in for the JNI layer of Mono.Android and Java.Interop: handles, peers and member calls go to the managed Java side in StandIn.JavaVM.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Android.Runtime;
using Java.Interop;
using StandIn;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Constructor, Inherited = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) { Name = name; }
        public RegisterAttribute(string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }
        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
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

    public static class JNINativeWrapper
    {
        /// <summary>
        /// In this stub the delegate comes back unchanged. Mono.Android instead returns a wrapper
        /// that catches a managed exception thrown by the callback and hands it to the runtime's
        /// unhandled-exception handling, so the exception does not cross into Java.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }

    // Local and global references are kept apart, as JNI does: a local one is released once, with DeleteLocalRef.
    public static class JNIEnv
    {
        static readonly Dictionary<IntPtr, object> locals = new Dictionary<IntPtr, object>();
        static readonly Dictionary<IntPtr, object> globals = new Dictionary<IntPtr, object>();
        static long last;

        internal static IntPtr NewLocalRef(object value)
        {
            return Add(locals, value);
        }

        internal static IntPtr NewGlobalRef(object value)
        {
            return Add(globals, value);
        }

        static IntPtr Add(Dictionary<IntPtr, object> refs, object value)
        {
            if (value == null)
                return IntPtr.Zero;
            lock (locals)
            {
                var handle = new IntPtr(++last * 8);
                refs[handle] = value;
                return handle;
            }
        }

        internal static object Target(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (locals)
            {
                if (locals.TryGetValue(handle, out var value) || globals.TryGetValue(handle, out value))
                    return value;
            }
            throw new InvalidOperationException("JNI ERROR: invalid reference 0x" + handle.ToString("x"));
        }

        public static void DeleteLocalRef(IntPtr handle)
        {
            lock (locals)
            {
                if (handle != IntPtr.Zero && !locals.Remove(handle))
                    throw new InvalidOperationException("JNI ERROR: 0x" + handle.ToString("x") + " is not a local reference");
            }
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null ? IntPtr.Zero : NewLocalRef(Target(value.Handle));
        }

        public static string GetString(IntPtr handle, JniHandleOwnership transfer)
        {
            var value = (string) Target(handle);
            // Only TransferLocalRef releases the handle here, so a handle passed with
            // TransferGlobalRef stays registered in this stub. Mono.Android deletes the global
            // reference in that case.
            if (transfer == JniHandleOwnership.TransferLocalRef)
                DeleteLocalRef(handle);
            return value;
        }
    }

    // A java.util.List on the Java side is a List<object>; these copy it to and from managed peers.
    public static class JavaList<T>
    {
        public static IntPtr ToLocalJniHandle(IList<T> items)
        {
            if (items == null)
                return IntPtr.Zero;
            return JNIEnv.NewLocalRef(items.Select(item => JNIEnv.Target(item == null ? IntPtr.Zero : ((IJavaObject) item).Handle)).ToList());
        }

        public static IList<T> FromJniHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
                return null;
            var items = ((List<object>) JNIEnv.Target(handle))
                .Select(item => (T) Java.Lang.Object.GetObject(JNIEnv.NewLocalRef(item), JniHandleOwnership.TransferLocalRef, typeof(T)))
                .ToList();
            // As in GetString, TransferGlobalRef is ignored here and the list handle is kept.
            // Mono.Android would delete that global reference after copying the items.
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JNIEnv.DeleteLocalRef(handle);
            return items;
        }
    }
}

namespace Java.Interop
{
    public interface IJavaPeerable
    {
        JniObjectReference PeerReference { get; }
    }

    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    // One JNI argument, an 8-byte union like jvalue.
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] internal int I;
        [FieldOffset(0)] internal long J;
        [FieldOffset(0)] internal byte Z;
        [FieldOffset(0)] internal IntPtr L;

        public JniArgumentValue(int value) { this = default; I = value; }
        public JniArgumentValue(long value) { this = default; J = value; }
        public JniArgumentValue(bool value) { this = default; Z = (byte) (value ? 1 : 0); }
        public JniArgumentValue(IntPtr value) { this = default; L = value; }
    }

    public sealed class JniType
    {
        internal JniType(JavaClass javaClass)
        {
            Class = javaClass;
            PeerReference = new JniObjectReference(JNIEnv.NewGlobalRef(javaClass));
        }

        internal JavaClass Class { get; }
        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        readonly string jniPeerTypeName;
        JniType type;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            this.jniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            StaticFields = new JniStaticFields(this);
        }

        public Type ManagedPeerType { get; }
        public JniType JniPeerType => type ??= new JniType(JavaVM.FindClass(jniPeerTypeName));
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniStaticFields StaticFields { get; }

        // Runs the Java member: on the object's own class for instance calls, on this class for static ones.
        internal unsafe JniObjectReference Call(string id, IJavaPeerable self, JniArgumentValue* args, out object result)
        {
            var target = self == null ? null : (JavaObject) JNIEnv.Target(self.PeerReference.Handle);
            result = (target?.Class ?? JniPeerType.Class).Find(id)(target, JavaVM.Decode(id, args));
            var end = id.IndexOf(')');
            return end < 0 || id[end + 1] == 'L' ? new JniObjectReference(JNIEnv.NewLocalRef(result)) : default;
        }
    }

    public sealed class JniInstanceMethods
    {
        readonly JniPeerMembers members;

        internal JniInstanceMethods(JniPeerMembers members)
        {
            this.members = members;
        }

        // A managed subclass gets an object of the bound class; calls from the Java side reach its overrides (JavaVM.Call).
        public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
        {
            return new JniObjectReference(JNIEnv.NewLocalRef(new JavaObject(members.JniPeerType.Class)));
        }

        public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
        {
            members.Call("<init>." + constructorSignature, self, parameters, out _);
        }

        public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return members.Call(encodedMember, self, parameters, out _);
        }

        public unsafe JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return members.Call(encodedMember, self, parameters, out _);
        }

        public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            members.Call(encodedMember, self, parameters, out _);
        }

        public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            members.Call(encodedMember, self, parameters, out var result);
            return (int) result;
        }

        public unsafe int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return InvokeVirtualInt32Method(encodedMember, self, parameters);
        }

        public unsafe long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            members.Call(encodedMember, self, parameters, out var result);
            return (long) result;
        }

        public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            members.Call(encodedMember, self, parameters, out var result);
            return (bool) result;
        }

        public unsafe bool InvokeAbstractBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            return InvokeVirtualBooleanMethod(encodedMember, self, parameters);
        }
    }

    public sealed class JniStaticMethods
    {
        readonly JniPeerMembers members;

        internal JniStaticMethods(JniPeerMembers members)
        {
            this.members = members;
        }

        public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
        {
            return members.Call(encodedMember, null, parameters, out _);
        }

        public unsafe bool InvokeBooleanMethod(string encodedMember, JniArgumentValue* parameters)
        {
            members.Call(encodedMember, null, parameters, out var result);
            return (bool) result;
        }
    }

    public sealed class JniStaticFields
    {
        readonly JniPeerMembers members;

        internal JniStaticFields(JniPeerMembers members)
        {
            this.members = members;
        }

        public unsafe JniObjectReference GetObjectValue(string encodedMember)
        {
            return members.Call(encodedMember, null, null, out _);
        }
    }
}

namespace Java.Lang
{
    [Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object : IJavaObject, IJavaPeerable
    {
        public Object()
        {
            SetHandle(JNIEnv.NewLocalRef(JavaVM.New("java/lang/Object")), JniHandleOwnership.TransferLocalRef);
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        // The peer holds a global reference to its Java object; the first peer made for an object is the one GetObject gives back.
        public IntPtr Handle { get; private set; }
        public JniObjectReference PeerReference => new JniObjectReference(Handle);
        public virtual JniPeerMembers JniPeerMembers => null;
        protected virtual IntPtr ThresholdClass => IntPtr.Zero;
        protected virtual Type ThresholdType => typeof(Object);
        internal JavaObject Java => (JavaObject) JNIEnv.Target(Handle);

        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            if (value == IntPtr.Zero)
                return;
            var target = JNIEnv.Target(value);
            Handle = JNIEnv.NewGlobalRef(target);
            // This stub releases the incoming handle only for TransferLocalRef. A handle given
            // with TransferGlobalRef is left in place, while Mono.Android deletes it once the peer
            // holds its own reference.
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JNIEnv.DeleteLocalRef(value);
            if (target is JavaObject javaObject && javaObject.Peer == null)
                javaObject.Peer = this;
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return (T) GetObject(handle, transfer, typeof(T));
        }

        internal static object GetObject(IntPtr handle, JniHandleOwnership transfer, Type type)
        {
            if (handle == IntPtr.Zero)
                return null;
            var target = JNIEnv.Target(handle);
            object peer = (target as JavaObject)?.Peer;
            if (!type.IsInstanceOfType(peer))
                peer = Activator.CreateInstance(JavaVM.PeerType(target, type), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
            // TransferGlobalRef does not release the handle in this stub, unlike Mono.Android,
            // which deletes the global reference it was given.
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JNIEnv.DeleteLocalRef(handle);
            return peer;
        }
    }
}

namespace Java.Util
{
    [Register("java/util/Comparator")]
    public interface IComparator : IJavaObject
    {
    }

    internal sealed class IComparatorInvoker : Java.Lang.Object, IComparator
    {
        public IComparatorInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
    }
}
