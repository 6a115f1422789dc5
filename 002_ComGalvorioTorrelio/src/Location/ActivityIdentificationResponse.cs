/*
 * Lets managed code create, read, change and pass around instances of the Java class registered
 * under the same name. Every constructor, property and method forwards to Java through the shared
 * `_members` table, naming the target by its JNI name and signature. The static `n_` methods carry
 * calls the other way: when Java invokes a registered method, the runtime calls the handler named
 * in that member's `Register` attribute. That handler builds and caches a delegate to the `n_`
 * method, which finds the managed peer and calls its virtual member, so overrides in managed
 * subclasses run. Static members such as `GetDataFromIntent` need no instance and only pass an
 * `Intent` to the Java statics.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location
{
	/// <summary>
	///  Defines the event class used to report the action detection result. It contains the event detection results, occurrence time, and system startup time.<p>
	/// </summary>
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/ActivityIdentificationResponse", DoNotGenerateAcw=true)]
	public class ActivityIdentificationResponse : global::Java.Lang.Object, global::Android.OS.IParcelable, global::Com.Galvorio.Torrelio.Core.Aidl.IMessageEntity {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/field[@name='CREATOR']"
		[Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			// Reads the static `CREATOR` field on every access rather than caching it. The
			// returned local reference is handed to the wrapper with `TransferLocalRef`, so the
			// wrapper owns it and frees it.
			get { return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef); }
		}

		/// <summary>
		/// The Java class handle is resolved through `_members`. The `new` modifier hides the
		/// inherited member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the base `Java.Lang.Object` this type's member table, so its own JNI lookups are
		/// made against this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with `ThresholdType`, reports the binding's own Java class and managed type, so
		/// the base class can tell a plain instance from one of a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping a Java object that already exists. `transfer` says whether the new
		/// wrapper takes over the given reference or leaves it to the caller.
		/// </summary>
		protected ActivityIdentificationResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/constructor[@name='ActivityIdentificationResponse' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ActivityIdentificationResponse () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the base constructor already attached a Java object, returning here avoids
			// creating a second one for the same peer.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// `GetType()` rather than the literal class is passed, so that constructing a
				// managed subclass creates the Java type registered for that subclass.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The handle is bound before `FinishCreateInstance` runs. Any call that Java makes
				// back into managed code during construction then finds this peer.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/constructor[@name='ActivityIdentificationResponse' and count(parameter)=3 and parameter[1][@type='com.galvorio.torrelio.location.ActivityIdentificationData'] and parameter[2][@type='long'] and parameter[3][@type='long']]"
		[Register (".ctor", "(Lcom/galvorio/torrelio/location/ActivityIdentificationData;JJ)V", "")]
		public unsafe ActivityIdentificationResponse (global::Com.Galvorio.Torrelio.Location.ActivityIdentificationData p0, long p1, long p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as in the parameterless constructor: nothing is created when a handle is
			// already set.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Three arguments go in a stack buffer that lives only for this call. A null `p0`
				// is sent as a null Java reference, and `p1` and `p2` go as 64-bit Java longs.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// The signature string picks the overload that takes a single data object followed
				// by two longs.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("(Lcom/galvorio/torrelio/location/ActivityIdentificationData;JJ)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/galvorio/torrelio/location/ActivityIdentificationData;JJ)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/constructor[@name='ActivityIdentificationResponse' and count(parameter)=3 and parameter[1][@type='java.util.List'] and parameter[2][@type='long'] and parameter[3][@type='long']]"
		[Register (".ctor", "(Ljava/util/List;JJ)V", "")]
		public unsafe ActivityIdentificationResponse (global::System.Collections.Generic.IList<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationData> p0, long p1, long p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as in the other constructors, checked before the list is converted, so no
			// conversion is wasted.
			if (Handle != IntPtr.Zero)
				return;

			// The managed list is turned into a local JNI reference to a `java.util.List` before
			// the `try`, so the `finally` block can always release it.
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationData>.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;JJ)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;JJ)V", this, __args);
			} finally {
				// The local reference is released once the Java constructor has returned. Without
				// this, each construction would leave one more local reference held in the current
				// JNI frame.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Null until Java first asks for the handler. It then keeps the delegate so later lookups
		/// reuse it.
		/// </summary>
		static Delegate cb_getActivityIdentificationDatas;
#pragma warning disable 0169
		/// <summary>
		/// This is the handler named in the getter's `Register` attribute. It wraps
		/// `n_GetActivityIdentificationDatas` with `JNINativeWrapper.CreateDelegate` the first time
		/// and returns the cached delegate after that.
		/// </summary>
		static Delegate GetGetActivityIdentificationDatasHandler ()
		{
			if (cb_getActivityIdentificationDatas == null)
				cb_getActivityIdentificationDatas = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActivityIdentificationDatas);
			return cb_getActivityIdentificationDatas;
		}

		static IntPtr n_GetActivityIdentificationDatas (IntPtr jnienv, IntPtr native__this)
		{
			// `DoNotTransfer` is used because the `this` reference belongs to the Java caller. The
			// wrapper must not free it.
			global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the virtual property, so a managed override supplies the list. That list is
			// then returned to the Java caller as a fresh local reference.
			return global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationData>.ToLocalJniHandle (__this.ActivityIdentificationDatas);
		}

		static Delegate cb_setActivityIdentificationDatas_Ljava_util_List_;
		static Delegate GetSetActivityIdentificationDatas_Ljava_util_List_Handler ()
		{
			// Same lazy caching as the getter handler, here for the setter's `Register` entry.
			if (cb_setActivityIdentificationDatas_Ljava_util_List_ == null)
				cb_setActivityIdentificationDatas_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetActivityIdentificationDatas_Ljava_util_List_);
			return cb_setActivityIdentificationDatas_Ljava_util_List_;
		}

		static void n_SetActivityIdentificationDatas_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Java list without taking ownership of the caller's reference,
			// then assigns it through the virtual setter.
			global::System.Collections.Generic.IList<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationData> p0 = global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationData>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ActivityIdentificationDatas = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/method[@name='getActivityIdentificationDatas' and count(parameter)=0]"
		public virtual unsafe global::System.Collections.Generic.IList<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationData> ActivityIdentificationDatas {
			[Register ("getActivityIdentificationDatas", "()Ljava/util/List;", "GetGetActivityIdentificationDatasHandler")]
			get {
				try {
					// No arguments are passed, so the argument pointer is null.
					JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("getActivityIdentificationDatas.()Ljava/util/List;", this, null);
					// `TransferLocalRef` gives the returned list wrapper ownership of the method's
					// local result reference.
					return global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationData>.FromJniHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setActivityIdentificationDatas", "(Ljava/util/List;)V", "GetSetActivityIdentificationDatas_Ljava_util_List_Handler")]
			set {
				// Converted before the `try` so the `finally` block always has the reference to
				// release, even when the Java call throws.
				IntPtr native_value = global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationData>.ToLocalJniHandle (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setActivityIdentificationDatas.(Ljava/util/List;)V", this, __args);
				} finally {
					// Freed after the setter returns, for the same reason as in the list
					// constructor.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate cb_getElapsedTimeFromReboot;
#pragma warning disable 0169
		static Delegate GetGetElapsedTimeFromRebootHandler ()
		{
			// Cached handler for the `getElapsedTimeFromReboot` registration, built on first use.
			if (cb_getElapsedTimeFromReboot == null)
				cb_getElapsedTimeFromReboot = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetElapsedTimeFromReboot);
			return cb_getElapsedTimeFromReboot;
		}

		static long n_GetElapsedTimeFromReboot (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the virtual property, so a managed override's value reaches the Java caller
			// unchanged as a `long`.
			return __this.ElapsedTimeFromReboot;
		}

		static Delegate cb_setElapsedTimeFromReboot_J;
		static Delegate GetSetElapsedTimeFromReboot_JHandler ()
		{
			// Cached handler for the `setElapsedTimeFromReboot` registration, built on first use.
			if (cb_setElapsedTimeFromReboot_J == null)
				cb_setElapsedTimeFromReboot_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetElapsedTimeFromReboot_J);
			return cb_setElapsedTimeFromReboot_J;
		}

		static void n_SetElapsedTimeFromReboot_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java `long` maps directly to a C# `long`, so no conversion is needed.
			__this.ElapsedTimeFromReboot = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/method[@name='getElapsedTimeFromReboot' and count(parameter)=0]"
		public virtual unsafe long ElapsedTimeFromReboot {
			[Register ("getElapsedTimeFromReboot", "()J", "GetGetElapsedTimeFromRebootHandler")]
			get {
				try {
					// The Java `long` result is returned as is. No range check or unit change
					// happens on the managed side.
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method ("getElapsedTimeFromReboot.()J", this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setElapsedTimeFromReboot", "(J)V", "GetSetElapsedTimeFromReboot_JHandler")]
			set {
				try {
					// A one-slot stack buffer holds the new value for the `(J)V` call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setElapsedTimeFromReboot.(J)V", this, __args);
				} finally {
				}
			}
		}

		static Delegate cb_getMostActivityIdentification;
#pragma warning disable 0169
		static Delegate GetGetMostActivityIdentificationHandler ()
		{
			// Cached handler for the `getMostActivityIdentification` registration. This property
			// has no setter, so there is no matching set handler.
			if (cb_getMostActivityIdentification == null)
				cb_getMostActivityIdentification = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMostActivityIdentification);
			return cb_getMostActivityIdentification;
		}

		static IntPtr n_GetMostActivityIdentification (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result is converted to a new local reference for the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.MostActivityIdentification);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/method[@name='getMostActivityIdentification' and count(parameter)=0]"
		public virtual unsafe global::Com.Galvorio.Torrelio.Location.ActivityIdentificationData MostActivityIdentification {
			[Register ("getMostActivityIdentification", "()Lcom/galvorio/torrelio/location/ActivityIdentificationData;", "GetGetMostActivityIdentificationHandler")]
			get {
				try {
					// The Java getter is invoked by name and signature, with no arguments.
					JniObjectReference __result = _members.InstanceMethods.InvokeVirtualObjectMethod ("getMostActivityIdentification.()Lcom/galvorio/torrelio/location/ActivityIdentificationData;", this, null);
					// The local reference returned by Java is given to the managed wrapper, which
					// takes ownership of it.
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationData> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getTime;
#pragma warning disable 0169
		static Delegate GetGetTimeHandler ()
		{
			// Cached handler for the `getTime` registration, built on first use.
			if (cb_getTime == null)
				cb_getTime = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetTime);
			return cb_getTime;
		}

		static long n_GetTime (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the virtual `Time`, so a subclass override supplies the value that Java sees.
			return __this.Time;
		}

		static Delegate cb_setTime_J;
		static Delegate GetSetTime_JHandler ()
		{
			// Cached handler for the `setTime` registration, built on first use.
			if (cb_setTime_J == null)
				cb_setTime_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetTime_J);
			return cb_setTime_J;
		}

		static void n_SetTime_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Routes Java's `setTime` through the managed virtual setter, which by default calls
			// straight back into Java.
			__this.Time = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/method[@name='getTime' and count(parameter)=0]"
		public virtual unsafe long Time {
			[Register ("getTime", "()J", "GetGetTimeHandler")]
			get {
				try {
					// Returns the Java `long` unchanged.
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method ("getTime.()J", this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setTime", "(J)V", "GetSetTime_JHandler")]
			set {
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The value is passed as a 64-bit JNI argument to `setTime`.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setTime.(J)V", this, __args);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/method[@name='containDataFromIntent' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("containDataFromIntent", "(Landroid/content/Intent;)Z", "")]
		public static unsafe bool ContainDataFromIntent (global::Android.Content.Intent p0)
		{
			// Static call through `StaticMethods`, with no instance involved. The `boolean` result
			// is decided entirely by the Java method.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null `Intent` is forwarded as a null Java reference rather than rejected on
				// the managed side.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeBooleanMethod ("containDataFromIntent.(Landroid/content/Intent;)Z", __args);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_describeContents;
#pragma warning disable 0169
		static Delegate GetDescribeContentsHandler ()
		{
			// Cached handler for the `describeContents` registration, built on first use.
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_DescribeContents);
			return cb_describeContents;
		}

		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Runs the virtual method, so an override's flags are what Java receives.
			return __this.DescribeContents ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/method[@name='describeContents' and count(parameter)=0]"
		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			try {
				// Returns the Java `int` result unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("describeContents.()I", this, null);
				return __rm;
			} finally {
			}
		}

		static Delegate cb_getActivityPossibility_I;
#pragma warning disable 0169
		static Delegate GetGetActivityPossibility_IHandler ()
		{
			// The delegate type has an extra `int` parameter, matching the `(I)I` signature.
			if (cb_getActivityPossibility_I == null)
				cb_getActivityPossibility_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_GetActivityPossibility_I);
			return cb_getActivityPossibility_I;
		}

		static int n_GetActivityPossibility_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Passes Java's `int` argument straight through to the virtual method and returns its
			// `int` result.
			return __this.GetActivityPossibility (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/method[@name='getActivityPossibility' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getActivityPossibility", "(I)I", "GetGetActivityPossibility_IHandler")]
		public virtual unsafe int GetActivityPossibility (int p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The single `int` argument is passed without any range checking on the managed
				// side.
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method ("getActivityPossibility.(I)I", this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/method[@name='getDataFromIntent' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("getDataFromIntent", "(Landroid/content/Intent;)Lcom/galvorio/torrelio/location/ActivityIdentificationResponse;", "")]
		public static unsafe global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse GetDataFromIntent (global::Android.Content.Intent p0)
		{
			// Static factory call. It reads from the `Intent` through the Java method and involves
			// no managed instance.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("getDataFromIntent.(Landroid/content/Intent;)Lcom/galvorio/torrelio/location/ActivityIdentificationResponse;", __args);
				// Takes ownership of the returned local reference and wraps it as an
				// `ActivityIdentificationResponse`.
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			// The delegate signature carries the parcel handle and the flags as a raw `int`.
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1)
		{
			global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityIdentificationResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The parcel belongs to the Java caller, so it is wrapped with `DoNotTransfer` and is
			// not freed here.
			global::Android.OS.Parcel p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The raw flag bits are cast to `ParcelableWriteFlags` without validation, so any bits
			// Java sends pass through to `WriteToParcel`.
			var p1 = (global::Android.OS.ParcelableWriteFlags) native_p1;
			__this.WriteToParcel (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationResponse']/method[@name='writeToParcel' and count(parameter)=2 and parameter[1][@type='android.os.Parcel'] and parameter[2][@type='int']]"
		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel p0, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null parcel is forwarded as a null Java reference. The flags are cast back to
				// the `int` that the JNI signature expects.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((int) p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeToParcel.(Landroid/os/Parcel;I)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// A static readonly table for this Java class, set up when the type initializes and so
		/// ready before any constructor or member above uses it. Every forwarded call looks up its
		/// target here.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/ActivityIdentificationResponse", typeof (ActivityIdentificationResponse));
	}
}
