/*
 * Wraps a Java request entity that carries a PendingIntent to call back and a detection interval
 * in milliseconds, and implements IMessageEntity. Both properties are read and written by calling
 * Java getters and setters through the shared _members lookup, so no state is kept on the managed
 * side. Each Java method has a static n_ callback plus a delegate cached on first use, letting
 * Java invoke a managed subclass override; the callback looks up the managed peer for the Java
 * reference and forwards to the virtual property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Activityrecognition {
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/activityrecognition/RequestActivityUpdatesRequest", DoNotGenerateAcw=true)]
	public class RequestActivityUpdatesRequest : global::Java.Lang.Object, global::Com.Galvorio.Torrelio.Core.Aidl.IMessageEntity {
		/// <summary>
		/// One per type, shared by all instances; methods are found by name plus JNI signature,
		/// such as "getDetectionIntervalMillis.()J".
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/activityrecognition/RequestActivityUpdatesRequest", typeof (RequestActivityUpdatesRequest));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Marks this class as the declaring Java type, so calls made on a managed subclass reach
		/// the Java implementation rather than recursing into the override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer decides who owns the
		/// reference.
		/// </summary>
		protected RequestActivityUpdatesRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe RequestActivityUpdatesRequest ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object already backs this instance, such as when Java is
			// constructing a managed subclass.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The local reference from StartCreateInstance is handed to SetHandle before
				// FinishCreateInstance, so the peer owns its Java object before construction
				// completes.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		static Delegate cb_getCallbackIntent;
		static Delegate GetGetCallbackIntentHandler ()
		{
			if (cb_getCallbackIntent == null)
				cb_getCallbackIntent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCallbackIntent);
			return cb_getCallbackIntent;
		}

		static IntPtr n_GetCallbackIntent (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Activityrecognition.RequestActivityUpdatesRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a new local reference, which is what Java receives from this callback.
			return JNIEnv.ToLocalJniHandle (__this.CallbackIntent);
		}

		static Delegate cb_setCallbackIntent_Landroid_app_PendingIntent_;
		static Delegate GetSetCallbackIntent_Landroid_app_PendingIntent_Handler ()
		{
			if (cb_setCallbackIntent_Landroid_app_PendingIntent_ == null)
				cb_setCallbackIntent_Landroid_app_PendingIntent_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCallbackIntent_Landroid_app_PendingIntent_);
			return cb_setCallbackIntent_Landroid_app_PendingIntent_;
		}

		static void n_SetCallbackIntent_Landroid_app_PendingIntent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Activityrecognition.RequestActivityUpdatesRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer: the PendingIntent reference belongs to the Java caller, so the
			// wrapper must not release it.
			var p0 = global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CallbackIntent = p0;
		}

		public virtual unsafe global::Android.App.PendingIntent CallbackIntent {
			// Each read calls Java and takes ownership of the returned local reference.
			[global::Android.Runtime.RegisterAttribute ("getCallbackIntent", "()Landroid/app/PendingIntent;", "GetGetCallbackIntentHandler")]
			get { return global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getCallbackIntent.()Landroid/app/PendingIntent;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
			[global::Android.Runtime.RegisterAttribute ("setCallbackIntent", "(Landroid/app/PendingIntent;)V", "GetSetCallbackIntent_Landroid_app_PendingIntent_Handler")]
			set {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null value is sent to Java as a null reference.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) value) == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setCallbackIntent.(Landroid/app/PendingIntent;)V", this, __args);
			}
		}

		static Delegate cb_getDetectionIntervalMillis;
		static Delegate GetGetDetectionIntervalMillisHandler ()
		{
			if (cb_getDetectionIntervalMillis == null)
				cb_getDetectionIntervalMillis = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetDetectionIntervalMillis);
			return cb_getDetectionIntervalMillis;
		}

		static long n_GetDetectionIntervalMillis (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Activityrecognition.RequestActivityUpdatesRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DetectionIntervalMillis;
		}

		static Delegate cb_setDetectionIntervalMillis_J;
		static Delegate GetSetDetectionIntervalMillis_JHandler ()
		{
			if (cb_setDetectionIntervalMillis_J == null)
				cb_setDetectionIntervalMillis_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetDetectionIntervalMillis_J);
			return cb_setDetectionIntervalMillis_J;
		}

		static void n_SetDetectionIntervalMillis_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Activityrecognition.RequestActivityUpdatesRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The long from Java is passed unchanged to the virtual setter, so a managed override
			// sees the raw millisecond value, zero or negative included.
			__this.DetectionIntervalMillis = p0;
		}

		public virtual unsafe long DetectionIntervalMillis {
			[global::Android.Runtime.RegisterAttribute ("getDetectionIntervalMillis", "()J", "GetGetDetectionIntervalMillisHandler")]
			get {
				const string __id = "getDetectionIntervalMillis.()J";
				try {
					long __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[global::Android.Runtime.RegisterAttribute ("setDetectionIntervalMillis", "(J)V", "GetSetDetectionIntervalMillis_JHandler")]
			set {
				const string __id = "setDetectionIntervalMillis.(J)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The value travels as a Java long (J) with no range check here, so zero or
					// negative intervals reach Java exactly as given.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}
	}
}
