/*
 * Wraps a Java Parcelable object that holds two ints, an activity type and a conversion type, so
 * managed code can create, read, write and parcel it. Every property, method and constructor
 * forwards over JNI through the shared `_members` table, using a "name.signature" key for each
 * Java member. Each static `n_` method receives a call that Java makes on a managed subclass,
 * resolves the managed peer and calls the virtual member, so C# overrides run. Each `Get…Handler`
 * creates that method's delegate on first use and caches it. The nested Builder wraps a separate
 * Java class whose setters return a Builder and whose `Build` returns a new wrapped instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location
{
	[Register ("com/galvorio/torrelio/location/ActivityConversionInfo", DoNotGenerateAcw = true)]
	public partial class ActivityConversionInfo : global::Java.Lang.Object, global::Android.OS.IParcelable, global::Com.Galvorio.Torrelio.Core.Aidl.IMessageEntity
	{
		/// <summary>
		/// The value is a C# const, so callers compile in the literal 0 rather than reading the
		/// Java field ENTER_ACTIVITY_CONVERSION at run time.
		/// </summary>
		[Register ("ENTER_ACTIVITY_CONVERSION")]
		public const int EnterActivityConversion = 0;

		[Register ("EXIT_ACTIVITY_CONVERSION")]
		public const int ExitActivityConversion = 1;

		/// <summary>
		/// The JNI member table for this Java class; each instance call, constructor and static
		/// field read in this class goes through it, while Builder keeps its own table.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/ActivityConversionInfo", typeof (ActivityConversionInfo));

		/// <summary>
		/// These fields start null and are filled by the matching `Get…Handler` method; holding the
		/// delegate in a static field keeps it alive while native code can still call it.
		/// </summary>
		static Delegate cb_getActivityType;
		static Delegate cb_setActivityType_I;
		static Delegate cb_getConversionType;
		static Delegate cb_setConversionType_I;
		static Delegate cb_describeContents;
		static Delegate cb_writeToParcel_Landroid_os_Parcel_I;

		[Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			get {
				// The Java static field is read again on every access, so each `get` returns a
				// fresh wrapper; TransferLocalRef gives the local reference to that wrapper so it
				// is released with the wrapper.
				var field = _members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;");
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (field.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The JNI class handle that `_members` resolved for the Java class.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and managed type this wrapper
		/// binds, and the base class compares them with an instance's real type.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one; `transfer` states whether this
		/// wrapper takes over the passed reference.
		/// </summary>
		protected ActivityConversionInfo (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe ActivityConversionInfo ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "()V";
			// A nonzero handle means a peer is already attached to this object, so returning here
			// avoids creating a second Java object for it.
			if (Handle != IntPtr.Zero)
				return;
			// GetType() lets a managed subclass get its own Java peer class. The handle must be
			// set before FinishCreateInstance, which runs the Java constructor on that object.
			var reference = _members.InstanceMethods.StartCreateInstance (signature, GetType (), null);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (signature, this, null);
		}

		[Register (".ctor", "(Landroid/os/Parcel;)V", "")]
		protected unsafe ActivityConversionInfo (global::Android.OS.Parcel p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(Landroid/os/Parcel;)V";
			if (Handle != IntPtr.Zero)
				return;
			JniArgumentValue* args = stackalloc JniArgumentValue [1];
			// A null parcel reaches the Java constructor as a null reference.
			args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			var reference = _members.InstanceMethods.StartCreateInstance (signature, GetType (), args);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (signature, this, args);
		}

		[Register (".ctor", "(II)V", "")]
		public unsafe ActivityConversionInfo (int p0, int p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string signature = "(II)V";
			if (Handle != IntPtr.Zero)
				return;
			JniArgumentValue* args = stackalloc JniArgumentValue [2];
			// The two ints go to the Java (II)V constructor in this order; the Java constructor
			// decides which field each one fills.
			args [0] = new JniArgumentValue (p0);
			args [1] = new JniArgumentValue (p1);
			var reference = _members.InstanceMethods.StartCreateInstance (signature, GetType (), args);
			SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (signature, this, args);
		}

		/// <summary>
		/// The Java side finds this method by the name in the Register attribute on
		/// `getActivityType`, and it receives the delegate that sends the call to
		/// `n_GetActivityType`.
		/// </summary>
		static Delegate GetGetActivityTypeHandler ()
		{
			if (cb_getActivityType == null)
				cb_getActivityType = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int> (n_GetActivityType));
			return cb_getActivityType;
		}

		static int n_GetActivityType (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer: the `this` reference belongs to the Java caller, so the wrapper must
			// not release it.
			var self = global::Java.Lang.Object.GetObject<ActivityConversionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reading the virtual property means a managed override is what Java sees. Without an
			// override, the call goes back to the Java method.
			return self.ActivityType;
		}

		static Delegate GetSetActivityType_IHandler ()
		{
			if (cb_setActivityType_I == null)
				cb_setActivityType_I = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, int> (n_SetActivityType_I));
			return cb_setActivityType_I;
		}

		static void n_SetActivityType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var self = global::Java.Lang.Object.GetObject<ActivityConversionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			self.ActivityType = p0;
		}

		public virtual unsafe int ActivityType {
			[Register ("getActivityType", "()I", "GetGetActivityTypeHandler")]
			get {
				// Invokes the Java getter virtually, so the value comes from whatever
				// `getActivityType` the Java object runs.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getActivityType.()I", this, null);
			}
			[Register ("setActivityType", "(I)V", "GetSetActivityType_IHandler")]
			set {
				// Holds the single int argument on the stack for the call; nothing is allocated on
				// the heap.
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setActivityType.(I)V", this, args);
			}
		}

		static Delegate GetGetConversionTypeHandler ()
		{
			if (cb_getConversionType == null)
				cb_getConversionType = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int> (n_GetConversionType));
			return cb_getConversionType;
		}

		static int n_GetConversionType (IntPtr jnienv, IntPtr native__this)
		{
			var self = global::Java.Lang.Object.GetObject<ActivityConversionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Like `n_GetActivityType`, this returns the possibly overridden `ConversionType` to
			// the Java caller.
			return self.ConversionType;
		}

		static Delegate GetSetConversionType_IHandler ()
		{
			if (cb_setConversionType_I == null)
				cb_setConversionType_I = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, int> (n_SetConversionType_I));
			return cb_setConversionType_I;
		}

		static void n_SetConversionType_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var self = global::Java.Lang.Object.GetObject<ActivityConversionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			self.ConversionType = p0;
		}

		public virtual unsafe int ConversionType {
			[Register ("getConversionType", "()I", "GetGetConversionTypeHandler")]
			get {
				// The value comes only from Java; this wrapper keeps no copy in a managed field,
				// so each read crosses JNI.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getConversionType.()I", this, null);
			}
			[Register ("setConversionType", "(I)V", "GetSetConversionType_IHandler")]
			set {
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (value);
				// The int is passed to Java without any range check, so values other than 0 and 1
				// reach the Java setter unchanged.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setConversionType.(I)V", this, args);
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
			var self = global::Java.Lang.Object.GetObject<ActivityConversionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the flag int from the possibly overridden `DescribeContents` to the Java
			// parcelling code.
			return self.DescribeContents ();
		}

		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			// Forwards to the Java `describeContents`; the returned value is defined by the Java
			// class.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("describeContents.()I", this, null);
		}

		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate (new Action<IntPtr, IntPtr, IntPtr, int> (n_WriteToParcel_Landroid_os_Parcel_I));
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1)
		{
			var self = global::Java.Lang.Object.GetObject<ActivityConversionInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The parcel reference belongs to the Java caller, so it is wrapped without taking
			// ownership.
			var parcel = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The raw int is cast to the enum without validation, so unknown flag bits pass
			// through unchanged.
			var flags = (global::Android.OS.ParcelableWriteFlags) native_p1;
			self.WriteToParcel (parcel, flags);
		}

		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel p0, [GeneratedEnum] global::Android.OS.ParcelableWriteFlags p1)
		{
			JniArgumentValue* args = stackalloc JniArgumentValue [2];
			// A null parcel becomes a null Java reference; what happens next is up to the Java
			// `writeToParcel`.
			args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
			args [1] = new JniArgumentValue ((int) p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, args);
		}

		[Register ("com/galvorio/torrelio/location/ActivityConversionInfo$Builder", DoNotGenerateAcw = true)]
		public partial class Builder : global::Java.Lang.Object
		{
			/// <summary>
			/// A separate member table keyed on the nested `$Builder` Java class. Calls made in
			/// Builder must use this table, not the outer one.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/ActivityConversionInfo$Builder", typeof (Builder));

			static Delegate cb_build;
			static Delegate cb_setActivityType_I;
			static Delegate cb_setConversionType_I;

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

			protected Builder (IntPtr javaReference, JniHandleOwnership transfer)
				: base (javaReference, transfer)
			{
			}

			[Register (".ctor", "()V", "")]
			public unsafe Builder ()
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Like the outer parameterless constructor: it returns early if a peer is already
				// attached, otherwise it creates and binds a new Java Builder.
				const string signature = "()V";
				if (Handle != IntPtr.Zero)
					return;
				var reference = _members.InstanceMethods.StartCreateInstance (signature, GetType (), null);
				SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (signature, this, null);
			}

			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, IntPtr> (n_Build));
				return cb_build;
			}

			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				var self = global::Java.Lang.Object.GetObject<Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// ToLocalJniHandle gives Java a new local reference to the built object; a null
				// result becomes a zero handle.
				return JNIEnv.ToLocalJniHandle (self.Build ());
			}

			[Register ("build", "()Lcom/galvorio/torrelio/location/ActivityConversionInfo;", "GetBuildHandler")]
			public virtual unsafe ActivityConversionInfo Build ()
			{
				// The Java `build` makes the object from the values set so far on the Java
				// builder; none of those values are stored on the managed side.
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod ("build.()Lcom/galvorio/torrelio/location/ActivityConversionInfo;", this, null);
				// The returned local reference is handed to the wrapper (TransferLocalRef);
				// GetObject can return an existing managed peer for that Java object.
				return global::Java.Lang.Object.GetObject<ActivityConversionInfo> (result.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate GetSetActivityType_IHandler ()
			{
				if (cb_setActivityType_I == null)
					cb_setActivityType_I = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int, IntPtr> (n_SetActivityType_I));
				return cb_setActivityType_I;
			}

			static IntPtr n_SetActivityType_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				var self = global::Java.Lang.Object.GetObject<Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns the Builder from the possibly overridden `SetActivityType` to Java as a
				// new local reference, so Java-side chaining keeps working.
				return JNIEnv.ToLocalJniHandle (self.SetActivityType (p0));
			}

			[Register ("setActivityType", "(I)Lcom/galvorio/torrelio/location/ActivityConversionInfo$Builder;", "GetSetActivityType_IHandler")]
			public virtual unsafe Builder SetActivityType (int p0)
			{
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (p0);
				// The result is whatever Builder the Java setter returns, wrapped here. Chained
				// calls act on that returned object.
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod ("setActivityType.(I)Lcom/galvorio/torrelio/location/ActivityConversionInfo$Builder;", this, args);
				return global::Java.Lang.Object.GetObject<Builder> (result.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate GetSetConversionType_IHandler ()
			{
				if (cb_setConversionType_I == null)
					cb_setConversionType_I = JNINativeWrapper.CreateDelegate (new Func<IntPtr, IntPtr, int, IntPtr> (n_SetConversionType_I));
				return cb_setConversionType_I;
			}

			static IntPtr n_SetConversionType_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				var self = global::Java.Lang.Object.GetObject<Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Same path as `n_SetActivityType_I`, for the conversion type setter.
				return JNIEnv.ToLocalJniHandle (self.SetConversionType (p0));
			}

			[Register ("setConversionType", "(I)Lcom/galvorio/torrelio/location/ActivityConversionInfo$Builder;", "GetSetConversionType_IHandler")]
			public virtual unsafe Builder SetConversionType (int p0)
			{
				JniArgumentValue* args = stackalloc JniArgumentValue [1];
				args [0] = new JniArgumentValue (p0);
				// The int is passed unchecked to the Java setter, which returns the Builder to use
				// for the next call in a chain.
				var result = _members.InstanceMethods.InvokeVirtualObjectMethod ("setConversionType.(I)Lcom/galvorio/torrelio/location/ActivityConversionInfo$Builder;", this, args);
				return global::Java.Lang.Object.GetObject<Builder> (result.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
