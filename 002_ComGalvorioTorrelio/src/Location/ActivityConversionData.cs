/*
 * Wraps a Java class of the same name that reports an activity type, a conversion type and an
 * elapsed time since reboot, and that can be written into an Android Parcel. Every member forwards
 * to the Java object through the shared _members lookup, which finds each method by name and JNI
 * signature, so no state is kept on the managed side. Each Java method also has a static n_
 * callback with a delegate cached on first use, letting Java call a managed subclass override: the
 * callback finds the managed peer for the Java reference and dispatches to the virtual member.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location {
	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/ActivityConversionData", DoNotGenerateAcw=true)]
	public class ActivityConversionData : global::Java.Lang.Object, global::Android.OS.IParcelable {
		/// <summary>
		/// Resolved once per type and shared by every instance; constructors, getters and the
		/// CREATOR read all use it to find members by name plus JNI signature, such as
		/// "getActivityType.()I".
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/ActivityConversionData", typeof (ActivityConversionData));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType name the Java class that declares these methods, so a
		/// call on a managed subclass instance reaches the Java implementation instead of looping
		/// back into the managed override.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this peer takes over the given reference.
		/// </summary>
		protected ActivityConversionData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe ActivityConversionData ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object already backs this instance, for example when
			// Java itself is constructing a managed subclass, so no second object is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance yields a local reference for GetType(), which may be a
				// managed subclass; SetHandle takes ownership of it before FinishCreateInstance
				// completes construction with the same signature.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		[Register (".ctor", "(IIJ)V", "")]
		public unsafe ActivityConversionData (int p0, int p1, long p2)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The arguments are packed in Java order as two ints and a long to match "(IIJ)V";
				// changing their order or types breaks the match with the signature.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				var __r = _members.InstanceMethods.StartCreateInstance ("(IIJ)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(IIJ)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Created on the first request for the handler named in the Register attribute, then
		/// reused.
		/// </summary>
		static Delegate cb_getActivityType;
		static Delegate GetGetActivityTypeHandler ()
		{
			if (cb_getActivityType == null)
				cb_getActivityType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetActivityType);
			return cb_getActivityType;
		}

		/// <summary>
		/// Called from Java; DoNotTransfer because the reference belongs to the JNI call, and
		/// reading the virtual property lets a managed override supply the value.
		/// </summary>
		static int n_GetActivityType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityConversionData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ActivityType;
		}

		/// <summary>
		/// Each read calls Java getActivityType() again; nothing is cached here, so later reads
		/// reflect any change on the Java side.
		/// </summary>
		public virtual unsafe int ActivityType {
			[global::Android.Runtime.RegisterAttribute ("getActivityType", "()I", "GetGetActivityTypeHandler")]
			get {
				const string __id = "getActivityType.()I";
				try {
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getConversionType;
		static Delegate GetGetConversionTypeHandler ()
		{
			if (cb_getConversionType == null)
				cb_getConversionType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetConversionType);
			return cb_getConversionType;
		}

		static int n_GetConversionType (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityConversionData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ConversionType;
		}

		public virtual unsafe int ConversionType {
			[global::Android.Runtime.RegisterAttribute ("getConversionType", "()I", "GetGetConversionTypeHandler")]
			get {
				const string __id = "getConversionType.()I";
				try {
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getElapsedTimeFromReboot;
		static Delegate GetGetElapsedTimeFromRebootHandler ()
		{
			if (cb_getElapsedTimeFromReboot == null)
				cb_getElapsedTimeFromReboot = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetElapsedTimeFromReboot);
			return cb_getElapsedTimeFromReboot;
		}

		static long n_GetElapsedTimeFromReboot (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityConversionData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ElapsedTimeFromReboot;
		}

		public virtual unsafe long ElapsedTimeFromReboot {
			[global::Android.Runtime.RegisterAttribute ("getElapsedTimeFromReboot", "()J", "GetGetElapsedTimeFromRebootHandler")]
			get {
				const string __id = "getElapsedTimeFromReboot.()J";
				try {
					long __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Reads the static CREATOR field on every access and takes ownership of the returned local
		/// reference; Android uses this creator to rebuild instances from a Parcel.
		/// </summary>
		[global::Android.Runtime.Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			get { return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		static Delegate cb_describeContents;
		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_DescribeContents);
			return cb_describeContents;
		}

		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityConversionData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DescribeContents ();
		}

		[global::Android.Runtime.RegisterAttribute ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			const string __id = "describeContents.()I";
			try {
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_writeToParcel_Landroid_os_Parcel_I;
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityConversionData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The int flags from Java are cast straight to ParcelableWriteFlags, so any bit values
			// pass through unchanged.
			var p1 = (global::Android.OS.ParcelableWriteFlags) native_p1;
			__this.WriteToParcel (p0, p1);
		}

		[global::Android.Runtime.RegisterAttribute ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel p0, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags p1)
		{
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null parcel is sent to Java as a null reference instead of being rejected
				// here; the flags enum travels as its int value.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object) p0) == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((int) p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}
	}
}
