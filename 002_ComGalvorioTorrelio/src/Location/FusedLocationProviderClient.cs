/*
 * Exposes a Java location client class to C# through JNI, so managed code can create it from an
 * Activity or Context and call its location methods. Every public member follows one path. It
 * packs its arguments into JniArgumentValue slots, using a Java null for any null managed
 * argument. It then invokes the Java method by name and signature through the shared static
 * _members table and wraps the returned local reference as a Task. Each Java method also has a
 * lazily built static delegate and an n_ entry point that carry calls from Java back into the
 * managed virtual member, which is how an override in a managed subclass is reached. Every call
 * uses this object's handle, so a constructor must have run, or the runtime must have wrapped an
 * existing Java object, before any member is used.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/FusedLocationProviderClient", DoNotGenerateAcw=true)]
	public class FusedLocationProviderClient : global::Java.Lang.Object {


		/// <summary>
		/// Returns the raw JNI class reference that _members looked up, the same handle
		/// ThresholdClass returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime the shared member table, so inherited Java.Lang.Object code resolves
		/// methods against this Java class rather than against a base class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType mark this binding as the boundary between the bound
		/// Java class and any managed subclass; the runtime compares an instance's type with them
		/// when choosing how to dispatch a call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type registered in _members, which stays this class even when the
		/// instance is a subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists, for example when
		/// GetObject asks for this type; transfer says whether the wrapper takes over the given
		/// reference.
		/// </summary>
		protected FusedLocationProviderClient (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Resolves the Java class once by its JNI name and looks up method IDs from the id strings
		/// used below; every member routes its calls through this one static instance, which static
		/// initialisation sets up before first use.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/FusedLocationProviderClient", typeof (FusedLocationProviderClient));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/field[@name='KEY_VERTICAL_ACCURACY']"
		[Register ("KEY_VERTICAL_ACCURACY")]
		public const string KeyVerticalAccuracy = "verticalAccuracy";

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/constructor[@name='FusedLocationProviderClient' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register (".ctor", "(Landroid/app/Activity;)V", "")]
		public unsafe FusedLocationProviderClient (global::Android.App.Activity p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java object already exists and the runtime is running
			// this constructor on its managed peer, so a second Java instance must not be created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One stack slot holds the Activity for the duration of the call; a null Activity
				// is passed as a Java null reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Passing GetType() lets the runtime build the Java side for the actual managed
				// type, which matters when this constructor runs for a managed subclass. Creation
				// is split into a start and a finish step that share the same signature and
				// arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/app/Activity;)V", GetType (), __args);
				// The handle is bound between the two steps, so the finish step runs against this
				// wrapper; TransferLocalRef makes the wrapper own the local reference from the
				// start step.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/app/Activity;)V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/constructor[@name='FusedLocationProviderClient' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe FusedLocationProviderClient (global::Android.Content.Context p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Repeats the Activity constructor's steps with the Context signature. Activity
			// derives from Context, so an Activity argument, or a literal null, picks the Activity
			// overload as the more specific one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of getLastLocation; it stays null until the
		/// runtime first asks for the handler and is then reused.
		/// </summary>
		static Delegate cb_getLastLocation;
#pragma warning disable 0169
		/// <summary>
		/// Named as a string in the Register attribute on LastLocation; the runtime calls it by
		/// that name when a managed subclass needs its override reachable from Java, so no C# code
		/// calls it directly.
		/// </summary>
		static Delegate GetGetLastLocationHandler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_GetLastLocation so a managed exception is
			// handled at the JNI boundary instead of unwinding into Java.
			if (cb_getLastLocation == null)
				cb_getLastLocation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLastLocation);
			return cb_getLastLocation;
		}

		/// <summary>
		/// Entry point Java reaches for getLastLocation on an object whose managed subclass
		/// overrides LastLocation; jnienv is the JNI environment and native__this the Java
		/// receiver.
		/// </summary>
		static IntPtr n_GetLastLocation (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the receiver reference belongs to the Java caller; the lookup
			// returns the managed peer registered for that object.
			global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed Task is turned into a new local reference for Java to own; a null Task
			// becomes a null reference.
			return JNIEnv.ToLocalJniHandle (__this.LastLocation);
		}
#pragma warning restore 0169

		/// <summary>
		/// getLastLocation has a get prefix and no parameters, so it is exposed as a read-only
		/// property; nothing is cached, so each read makes a fresh Java call.
		/// </summary>
		public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task LastLocation {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/method[@name='getLastLocation' and count(parameter)=0]"
			[Register ("getLastLocation", "()Lcom/galvorio/hmf/tasks/Task;", "GetGetLastLocationHandler")]
			get {
				// The id joins the Java method name and its JNI signature with a dot; _members
				// finds the method from it, so both parts must match the Java declaration exactly.
				const string __id = "getLastLocation.()Lcom/galvorio/hmf/tasks/Task;";
				try {
					// There are no arguments, so null is passed for the argument pointer; the call
					// is virtual, so an override in a Java subclass is honoured.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the returned local reference as a Task and takes ownership of it; a
					// null Java result gives null.
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Handler cache for getLocationAvailability, built lazily in the same way as
		/// cb_getLastLocation.
		/// </summary>
		static Delegate cb_getLocationAvailability;
#pragma warning disable 0169
		static Delegate GetGetLocationAvailabilityHandler ()
		{
			if (cb_getLocationAvailability == null)
				cb_getLocationAvailability = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocationAvailability);
			return cb_getLocationAvailability;
		}

		/// <summary>
		/// Java-to-managed entry for getLocationAvailability; it reads the LocationAvailability
		/// property of the managed peer and returns the result as a new local reference.
		/// </summary>
		static IntPtr n_GetLocationAvailability (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.LocationAvailability);
		}
#pragma warning restore 0169

		/// <summary>
		/// Another parameterless getter exposed as a property; its type is Task, so callers receive
		/// the Java Task object rather than an availability value directly.
		/// </summary>
		public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task LocationAvailability {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/method[@name='getLocationAvailability' and count(parameter)=0]"
			[Register ("getLocationAvailability", "()Lcom/galvorio/hmf/tasks/Task;", "GetGetLocationAvailabilityHandler")]
			get {
				const string __id = "getLocationAvailability.()Lcom/galvorio/hmf/tasks/Task;";
				try {
					// Same virtual, argument-free call as LastLocation, but using this getter's
					// own id.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Handler cache for flushLocations.
		/// </summary>
		static Delegate cb_flushLocations;
#pragma warning disable 0169
		static Delegate GetFlushLocationsHandler ()
		{
			if (cb_flushLocations == null)
				cb_flushLocations = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_FlushLocations);
			return cb_flushLocations;
		}

		/// <summary>
		/// Java-to-managed entry for flushLocations; unlike the getter entries, it calls the method
		/// FlushLocations() on the managed peer.
		/// </summary>
		static IntPtr n_FlushLocations (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.FlushLocations ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/method[@name='flushLocations' and count(parameter)=0]"
		[Register ("flushLocations", "()Lcom/galvorio/hmf/tasks/Task;", "GetFlushLocationsHandler")]
		public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task FlushLocations ()
		{
			// flushLocations has no get prefix, so it stays a method rather than a property, yet
			// it follows the same call path as the getters.
			const string __id = "flushLocations.()Lcom/galvorio/hmf/tasks/Task;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Handler cache for getLastLocationWithAddress; the field name encodes the JNI parameter
		/// type so that each overload keeps its own field.
		/// </summary>
		static Delegate cb_getLastLocationWithAddress_Lcom_galvorio_torrelio_location_LocationRequest_;
#pragma warning disable 0169
		static Delegate GetGetLastLocationWithAddress_Lcom_galvorio_torrelio_location_LocationRequest_Handler ()
		{
			if (cb_getLastLocationWithAddress_Lcom_galvorio_torrelio_location_LocationRequest_ == null)
				cb_getLastLocationWithAddress_Lcom_galvorio_torrelio_location_LocationRequest_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetLastLocationWithAddress_Lcom_galvorio_torrelio_location_LocationRequest_);
			return cb_getLastLocationWithAddress_Lcom_galvorio_torrelio_location_LocationRequest_;
		}

		/// <summary>
		/// Receives the receiver and one LocationRequest reference from Java; both are looked up
		/// without taking ownership of the caller's references.
		/// </summary>
		static IntPtr n_GetLastLocationWithAddress_Lcom_galvorio_torrelio_location_LocationRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A zero native_p0 yields a null request, which is passed on unchanged to the managed
			// override.
			global::Com.Galvorio.Torrelio.Location.LocationRequest p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The result goes through ToLocalJniHandle so that Java receives a reference it owns.
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetLastLocationWithAddress (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/method[@name='getLastLocationWithAddress' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.location.LocationRequest']]"
		[Register ("getLastLocationWithAddress", "(Lcom/galvorio/torrelio/location/LocationRequest;)Lcom/galvorio/hmf/tasks/Task;", "GetGetLastLocationWithAddress_Lcom_galvorio_torrelio_location_LocationRequest_Handler")]
		public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task GetLastLocationWithAddress (global::Com.Galvorio.Torrelio.Location.LocationRequest p0)
		{
			const string __id = "getLastLocationWithAddress.(Lcom/galvorio/torrelio/location/LocationRequest;)Lcom/galvorio/hmf/tasks/Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The request travels by its Java handle; C# makes no null check, so a null
				// request reaches the Java method as a Java null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// RemoveLocationUpdates has two overloads, one taking a PendingIntent and one a
		/// LocationCallback, so each gets its own handler cache and n_ entry named after its JNI
		/// parameter type.
		/// </summary>
		static Delegate cb_removeLocationUpdates_Landroid_app_PendingIntent_;
#pragma warning disable 0169
		static Delegate GetRemoveLocationUpdates_Landroid_app_PendingIntent_Handler ()
		{
			if (cb_removeLocationUpdates_Landroid_app_PendingIntent_ == null)
				cb_removeLocationUpdates_Landroid_app_PendingIntent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RemoveLocationUpdates_Landroid_app_PendingIntent_);
			return cb_removeLocationUpdates_Landroid_app_PendingIntent_;
		}

		static IntPtr n_RemoveLocationUpdates_Landroid_app_PendingIntent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The PendingIntent wrapper is looked up without ownership, since the reference
			// belongs to the Java caller.
			global::Android.App.PendingIntent p0 = global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.RemoveLocationUpdates (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/method[@name='removeLocationUpdates' and count(parameter)=1 and parameter[1][@type='android.app.PendingIntent']]"
		[Register ("removeLocationUpdates", "(Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", "GetRemoveLocationUpdates_Landroid_app_PendingIntent_Handler")]
		public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task RemoveLocationUpdates (global::Android.App.PendingIntent p0)
		{
			// The full signature in the id is what tells this overload apart from the
			// LocationCallback one on the Java side, because both share the method name.
			const string __id = "removeLocationUpdates.(Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null PendingIntent is sent as a Java null. From C#,
				// RemoveLocationUpdates(null) needs a cast, because PendingIntent and
				// LocationCallback are unrelated types and the bare call is ambiguous.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Handler cache for the LocationCallback overload of removeLocationUpdates.
		/// </summary>
		static Delegate cb_removeLocationUpdates_Lcom_galvorio_torrelio_location_LocationCallback_;
#pragma warning disable 0169
		static Delegate GetRemoveLocationUpdates_Lcom_galvorio_torrelio_location_LocationCallback_Handler ()
		{
			if (cb_removeLocationUpdates_Lcom_galvorio_torrelio_location_LocationCallback_ == null)
				cb_removeLocationUpdates_Lcom_galvorio_torrelio_location_LocationCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_RemoveLocationUpdates_Lcom_galvorio_torrelio_location_LocationCallback_);
			return cb_removeLocationUpdates_Lcom_galvorio_torrelio_location_LocationCallback_;
		}

		static IntPtr n_RemoveLocationUpdates_Lcom_galvorio_torrelio_location_LocationCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// For a callback object made in C#, this lookup returns its existing managed peer
			// rather than a new wrapper.
			global::Com.Galvorio.Torrelio.Location.LocationCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.RemoveLocationUpdates (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/method[@name='removeLocationUpdates' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.location.LocationCallback']]"
		[Register ("removeLocationUpdates", "(Lcom/galvorio/torrelio/location/LocationCallback;)Lcom/galvorio/hmf/tasks/Task;", "GetRemoveLocationUpdates_Lcom_galvorio_torrelio_location_LocationCallback_Handler")]
		public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task RemoveLocationUpdates (global::Com.Galvorio.Torrelio.Location.LocationCallback p0)
		{
			// The id differs from the PendingIntent overload only in its parameter type, which is
			// enough to select the other Java method.
			const string __id = "removeLocationUpdates.(Lcom/galvorio/torrelio/location/LocationCallback;)Lcom/galvorio/hmf/tasks/Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Handler cache for requestLocationUpdates taking a LocationRequest and a PendingIntent.
		/// </summary>
		static Delegate cb_requestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Landroid_app_PendingIntent_;
#pragma warning disable 0169
		static Delegate GetRequestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Landroid_app_PendingIntent_Handler ()
		{
			if (cb_requestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Landroid_app_PendingIntent_ == null)
				cb_requestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Landroid_app_PendingIntent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_RequestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Landroid_app_PendingIntent_);
			return cb_requestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Landroid_app_PendingIntent_;
		}

		/// <summary>
		/// Java-to-managed entry with two object arguments; each is unwrapped separately and passed
		/// in the same order to the managed override.
		/// </summary>
		static IntPtr n_RequestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Landroid_app_PendingIntent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Galvorio.Torrelio.Location.LocationRequest p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The PendingIntent is unwrapped independently of the request, so either one may be
			// null on its own.
			global::Android.App.PendingIntent p1 = global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (native_p1, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.RequestLocationUpdates (p0, p1));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/method[@name='requestLocationUpdates' and count(parameter)=2 and parameter[1][@type='com.galvorio.torrelio.location.LocationRequest'] and parameter[2][@type='android.app.PendingIntent']]"
		[Register ("requestLocationUpdates", "(Lcom/galvorio/torrelio/location/LocationRequest;Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", "GetRequestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Landroid_app_PendingIntent_Handler")]
		public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task RequestLocationUpdates (global::Com.Galvorio.Torrelio.Location.LocationRequest p0, global::Android.App.PendingIntent p1)
		{
			const string __id = "requestLocationUpdates.(Lcom/galvorio/torrelio/location/LocationRequest;Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;";
			try {
				// Two slots are filled in parameter order, slot 0 the request and slot 1 the
				// PendingIntent; this order must match the signature in __id.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Handler cache for the three-argument requestLocationUpdates that takes a callback and a
		/// Looper.
		/// </summary>
		static Delegate cb_requestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Lcom_galvorio_torrelio_location_LocationCallback_Landroid_os_Looper_;
#pragma warning disable 0169
		static Delegate GetRequestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Lcom_galvorio_torrelio_location_LocationCallback_Landroid_os_Looper_Handler ()
		{
			if (cb_requestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Lcom_galvorio_torrelio_location_LocationCallback_Landroid_os_Looper_ == null)
				cb_requestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Lcom_galvorio_torrelio_location_LocationCallback_Landroid_os_Looper_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_RequestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Lcom_galvorio_torrelio_location_LocationCallback_Landroid_os_Looper_);
			return cb_requestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Lcom_galvorio_torrelio_location_LocationCallback_Landroid_os_Looper_;
		}

		/// <summary>
		/// Takes three object references after the environment and receiver, hence a delegate type
		/// with five IntPtr inputs and an IntPtr result.
		/// </summary>
		static IntPtr n_RequestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Lcom_galvorio_torrelio_location_LocationCallback_Landroid_os_Looper_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Galvorio.Torrelio.Location.LocationRequest p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Galvorio.Torrelio.Location.LocationCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			// The Looper wrapper is null when Java passes null and is forwarded as it is.
			global::Android.OS.Looper p2 = global::Java.Lang.Object.GetObject<global::Android.OS.Looper> (native_p2, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.RequestLocationUpdates (p0, p1, p2));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/method[@name='requestLocationUpdates' and count(parameter)=3 and parameter[1][@type='com.galvorio.torrelio.location.LocationRequest'] and parameter[2][@type='com.galvorio.torrelio.location.LocationCallback'] and parameter[3][@type='android.os.Looper']]"
		[Register ("requestLocationUpdates", "(Lcom/galvorio/torrelio/location/LocationRequest;Lcom/galvorio/torrelio/location/LocationCallback;Landroid/os/Looper;)Lcom/galvorio/hmf/tasks/Task;", "GetRequestLocationUpdates_Lcom_galvorio_torrelio_location_LocationRequest_Lcom_galvorio_torrelio_location_LocationCallback_Landroid_os_Looper_Handler")]
		public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task RequestLocationUpdates (global::Com.Galvorio.Torrelio.Location.LocationRequest p0, global::Com.Galvorio.Torrelio.Location.LocationCallback p1, global::Android.OS.Looper p2)
		{
			const string __id = "requestLocationUpdates.(Lcom/galvorio/torrelio/location/LocationRequest;Lcom/galvorio/torrelio/location/LocationCallback;Landroid/os/Looper;)Lcom/galvorio/hmf/tasks/Task;";
			try {
				// Three slots hold the request, the callback and the Looper in JNI signature
				// order; each null argument is sent as a Java null.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Handler cache for setMockLocation.
		/// </summary>
		static Delegate cb_setMockLocation_Landroid_location_Location_;
#pragma warning disable 0169
		static Delegate GetSetMockLocation_Landroid_location_Location_Handler ()
		{
			if (cb_setMockLocation_Landroid_location_Location_ == null)
				cb_setMockLocation_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetMockLocation_Landroid_location_Location_);
			return cb_setMockLocation_Landroid_location_Location_;
		}

		/// <summary>
		/// The argument is the platform Android.Locations.Location type, unwrapped from its Java
		/// reference like the other object arguments.
		/// </summary>
		static IntPtr n_SetMockLocation_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Locations.Location p0 = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetMockLocation (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/method[@name='setMockLocation' and count(parameter)=1 and parameter[1][@type='android.location.Location']]"
		[Register ("setMockLocation", "(Landroid/location/Location;)Lcom/galvorio/hmf/tasks/Task;", "GetSetMockLocation_Landroid_location_Location_Handler")]
		public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task SetMockLocation (global::Android.Locations.Location p0)
		{
			const string __id = "setMockLocation.(Landroid/location/Location;)Lcom/galvorio/hmf/tasks/Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Location is sent as a Java null reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Handler cache for setMockMode; the Z suffix is the JNI type code for boolean.
		/// </summary>
		static Delegate cb_setMockMode_Z;
#pragma warning disable 0169
		static Delegate GetSetMockMode_ZHandler ()
		{
			if (cb_setMockMode_Z == null)
				cb_setMockMode_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetMockMode_Z);
			return cb_setMockMode_Z;
		}

		/// <summary>
		/// The boolean arrives as a plain value, so only the receiver needs a peer lookup.
		/// </summary>
		static IntPtr n_SetMockMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.FusedLocationProviderClient> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetMockMode (p0));
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='FusedLocationProviderClient']/method[@name='setMockMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setMockMode", "(Z)Lcom/galvorio/hmf/tasks/Task;", "GetSetMockMode_ZHandler")]
		public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task SetMockMode (bool p0)
		{
			// The (Z) in the signature is the JNI boolean type, matching the bool parameter.
			const string __id = "setMockMode.(Z)Lcom/galvorio/hmf/tasks/Task;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The bool is stored directly in the slot as a JNI boolean; unlike the
				// object-typed methods, it involves no handle and no null check.
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Wraps the returned Task in the same way as every other method here; a null
				// result becomes null.
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
