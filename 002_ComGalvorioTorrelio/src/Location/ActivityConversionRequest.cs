/*
 * Wraps a Java Parcelable request that holds a list of activity conversion entries, and lets
 * managed code build it, read or replace the list, copy it into an Intent, and parcel it. The list
 * crosses the JNI boundary through JavaList conversions in both directions. Each conversion
 * creates a local reference that is freed in a `finally` block, or is handed to the wrapper or to
 * the Java caller. As in the entry class, the `n_` callbacks and their cached delegates send Java
 * calls on managed subclasses to the virtual C# members. The static CREATOR and
 * IS_EQUAL_CONVERSION values are read from Java on each access.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location
{
	[Register ("com/galvorio/torrelio/location/ActivityConversionRequest", DoNotGenerateAcw = true)]
	public partial class ActivityConversionRequest : global::Java.Lang.Object, global::Android.OS.IParcelable, global::Com.Galvorio.Torrelio.Core.Aidl.IMessageEntity
	{
		/// <summary>
		/// The JNI member table for this Java class; each constructor, instance call and static
		/// field read below is resolved through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/ActivityConversionRequest", typeof (ActivityConversionRequest));

		/// <summary>
		/// These fields are null until the matching `Get…Handler` first runs; they then keep each
		/// delegate alive for native callers.
		/// </summary>
		static Delegate cb_getActivityConversions;
		static Delegate cb_setActivityConversions_Ljava_util_List_;
		static Delegate cb_describeContents;
		static Delegate cb_setDataToIntent_Landroid_content_Intent_;
		static Delegate cb_writeToParcel_Landroid_os_Parcel_I;

		[Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			get {
				var field = _members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;");
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (field.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// A Java Comparator read from the static field on every access; the ordering rule it uses
		/// is defined only in Java.
		/// </summary>
		[Register ("IS_EQUAL_CONVERSION")]
		public static global::Java.Util.IComparator IsEqualConversion {
			get {
				var field = _members.StaticFields.GetObjectValue ("IS_EQUAL_CONVERSION.Ljava/util/Comparator;");
				return global::Java.Lang.Object.GetObject<global::Java.Util.IComparator> (field.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected ActivityConversionRequest (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe ActivityConversionRequest ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "()V";
			// A peer that is already attached means construction has already happened, so a second
			// Java object is not created.
			if (Handle != IntPtr.Zero)
				return;
			var reference = _members.InstanceMethods.StartCreateInstance (signature, GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (signature, this, null);
		}

		[Register (".ctor", "(Landroid/os/Parcel;)V", "")]
		protected unsafe ActivityConversionRequest (global::Android.OS.Parcel p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Landroid/os/Parcel;)V";
			if (Handle != IntPtr.Zero)
				return;
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			// A null parcel is passed to the Java constructor as a null reference.
			args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			var reference = _members.InstanceMethods.StartCreateInstance (signature, GetType (), args);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (signature, this, args);
		}

		[Register (".ctor", "(Ljava/util/List;)V", "")]
		public unsafe ActivityConversionRequest (IList<ActivityConversionInfo> p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Ljava/util/List;)V";
			if (Handle != IntPtr.Zero)
				return;
			// Copies or wraps the managed list as a Java list and gives back a local reference
			// that this constructor must free.
			IntPtr native_p0 = JavaList<ActivityConversionInfo>.ToLocalJniHandle (p0);
			// The `finally` block frees the local list reference even if the Java constructor
			// throws. This does not affect the Java object, which keeps its own reference to the
			// list.
			try {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (native_p0);
				var reference = _members.InstanceMethods.StartCreateInstance (signature, GetType (), args);
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (signature, this, args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetGetActivityConversionsHandler ()
		{
			if (cb_getActivityConversions == null)
				cb_getActivityConversions = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_GetActivityConversions));
			return cb_getActivityConversions;
		}

		static IntPtr n_GetActivityConversions (IntPtr jnienv, IntPtr native__this)
		{
			var self = global::Java.Lang.Object.GetObject<ActivityConversionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed list, which may be overridden, into a Java list; the new local
			// reference is returned to the Java caller, which then owns it.
			return JavaList<ActivityConversionInfo>.ToLocalJniHandle (self.ActivityConversions);
		}

		static Delegate GetSetActivityConversions_Ljava_util_List_Handler ()
		{
			if (cb_setActivityConversions_Ljava_util_List_ == null)
				cb_setActivityConversions_Ljava_util_List_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_SetActivityConversions_Ljava_util_List_));
			return cb_setActivityConversions_Ljava_util_List_;
		}

		static void n_SetActivityConversions_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var self = global::Java.Lang.Object.GetObject<ActivityConversionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming list reference belongs to the Java caller, so it is wrapped with
			// DoNotTransfer and not released here.
			var conversions = JavaList<ActivityConversionInfo>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			self.ActivityConversions = conversions;
		}

		public virtual unsafe IList<ActivityConversionInfo> ActivityConversions {
			[Register ("getActivityConversions", "()Ljava/util/List;", "GetGetActivityConversionsHandler")]
			get {
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod ("getActivityConversions.()Ljava/util/List;", this, null);
				// Wraps the Java list that the getter returns and takes over its local reference;
				// each read makes a new JNI call and a new wrapper.
				return JavaList<ActivityConversionInfo>.FromJniHandle (result.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[Register ("setActivityConversions", "(Ljava/util/List;)V", "GetSetActivityConversions_Ljava_util_List_Handler")]
			set {
				// The managed value becomes a temporary Java list reference, which is freed in
				// `finally` after the setter returns or throws.
				IntPtr native_value = JavaList<ActivityConversionInfo>.ToLocalJniHandle (value);
				try {
					JniArgumentValue* args = stackalloc JniArgumentValue [1];
					args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setActivityConversions.(Ljava/util/List;)V", this, args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int> (n_DescribeContents));
			return cb_describeContents;
		}

		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			var self = global::Java.Lang.Object.GetObject<ActivityConversionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Passes the possibly overridden `DescribeContents` result back to the Java caller.
			return self.DescribeContents ();
		}

		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			return _members.InstanceMethods.InvokeVirtualInt32Method ("describeContents.()I", this, null);
		}

		static Delegate GetSetDataToIntent_Landroid_content_Intent_Handler ()
		{
			if (cb_setDataToIntent_Landroid_content_Intent_ == null)
				cb_setDataToIntent_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr> (n_SetDataToIntent_Landroid_content_Intent_));
			return cb_setDataToIntent_Landroid_content_Intent_;
		}

		static void n_SetDataToIntent_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var self = global::Java.Lang.Object.GetObject<ActivityConversionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Intent belongs to the Java caller, so it is wrapped without taking ownership
			// before the virtual method is called.
			var intent = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
			self.SetDataToIntent (intent);
		}

		[Register ("setDataToIntent", "(Landroid/content/Intent;)V", "GetSetDataToIntent_Landroid_content_Intent_Handler")]
		public virtual unsafe void SetDataToIntent (global::Android.Content.Intent p0)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			// A null Intent becomes a null Java reference; which extras or data get written is
			// decided by the Java `setDataToIntent`.
			args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setDataToIntent.(Landroid/content/Intent;)V", this, args);
		}

		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr, int> (n_WriteToParcel_Landroid_os_Parcel_I));
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1)
		{
			var self = global::Java.Lang.Object.GetObject<ActivityConversionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The parcel reference belongs to Java, so it is wrapped without ownership, as is done
			// for the Intent.
			var parcel = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The int flags are cast to the enum unchecked, so unknown bits are passed through as
			// they are.
			var flags = (global::Android.OS.ParcelableWriteFlags) native_p1;
			self.WriteToParcel (parcel, flags);
		}

		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel p0, [GeneratedEnum] global::Android.OS.ParcelableWriteFlags p1)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue [2];
			// A null parcel is sent as a null reference; the Java method writes the list and any
			// other state.
			args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			args [1] = new JniArgumentValue ((int) p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, args);
		}
	}
}
