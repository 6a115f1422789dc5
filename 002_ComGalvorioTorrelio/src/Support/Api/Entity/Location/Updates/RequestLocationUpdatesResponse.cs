/*
 * Wraps the Java class RequestLocationUpdatesResponse, which carries two values: a
 * LocationAvailability and a LocationResult. Each property has its own pair of Java getter and
 * setter methods, and every access crosses JNI to the Java object, so the wrapper holds neither
 * value itself. Reading one property gives no information about whether the other is set; each is
 * fetched and may be null on its own. For each property, a pair of cached callbacks lets Java call
 * into a managed subclass that overrides it. A RequestLocationUpdatesResult holds an instance of
 * this class and returns it through its own property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Updates {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.updates']/class[@name='RequestLocationUpdatesResponse']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/updates/RequestLocationUpdatesResponse", DoNotGenerateAcw=true)]
	public partial class RequestLocationUpdatesResponse : global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseResponse {
		/// <summary>
		/// Java class handle, resolved through _members; hides the base response's class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// _members caches method IDs under name-plus-signature keys, so each of the four accessors
		/// below is looked up once per signature.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Lets the runtime wrap a Java response that already exists, for example one returned from
		/// a Java call, without creating a new Java object.
		/// </summary>
		protected RequestLocationUpdatesResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/updates/RequestLocationUpdatesResponse", typeof (RequestLocationUpdatesResponse));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.updates']/class[@name='RequestLocationUpdatesResponse']/constructor[@name='RequestLocationUpdatesResponse' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe RequestLocationUpdatesResponse () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java object is already bound to this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The ()V constructor leaves both properties at whatever the Java class sets by
				// default; they are filled in later through the setters. SetHandle with
				// TransferLocalRef gives the wrapper ownership before Finish runs the Java
				// constructor.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getLocationAvailability path, created the first
		/// time Java asks for it.
		/// </summary>
		static Delegate cb_getLocationAvailability;
#pragma warning disable 0169
		static Delegate GetGetLocationAvailabilityHandler ()
		{
			if (cb_getLocationAvailability == null)
				cb_getLocationAvailability = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocationAvailability);
			return cb_getLocationAvailability;
		}

		static IntPtr n_GetLocationAvailability (IntPtr jnienv, IntPtr native__this)
		{
			// The wrapper is looked up without taking over the caller's reference. The value goes
			// back as a new local reference, or zero when no availability is set.
			RequestLocationUpdatesResponse __this = global::Java.Lang.Object.GetObject<RequestLocationUpdatesResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.LocationAvailability);
		}
#pragma warning restore 0169

		/// <summary>
		/// Setter counterpart of the delegate cache above, keyed by the full JNI parameter type in
		/// its name.
		/// </summary>
		static Delegate cb_setLocationAvailability_Lcom_galvorio_torrelio_location_LocationAvailability_;
#pragma warning disable 0169
		static Delegate GetSetLocationAvailability_Lcom_galvorio_torrelio_location_LocationAvailability_Handler ()
		{
			if (cb_setLocationAvailability_Lcom_galvorio_torrelio_location_LocationAvailability_ == null)
				cb_setLocationAvailability_Lcom_galvorio_torrelio_location_LocationAvailability_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLocationAvailability_Lcom_galvorio_torrelio_location_LocationAvailability_);
			return cb_setLocationAvailability_Lcom_galvorio_torrelio_location_LocationAvailability_;
		}

		static void n_SetLocationAvailability_Lcom_galvorio_torrelio_location_LocationAvailability_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			RequestLocationUpdatesResponse __this = global::Java.Lang.Object.GetObject<RequestLocationUpdatesResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A zero native_p0 becomes null, and assigning it passes null on to Java.
			global::Com.Galvorio.Torrelio.Location.LocationAvailability p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationAvailability> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.LocationAvailability = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.updates']/class[@name='RequestLocationUpdatesResponse']/method[@name='getLocationAvailability' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.updates']/class[@name='RequestLocationUpdatesResponse']/method[@name='setLocationAvailability' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.location.LocationAvailability']]"
		public virtual unsafe global::Com.Galvorio.Torrelio.Location.LocationAvailability LocationAvailability {
			[Register ("getLocationAvailability", "()Lcom/galvorio/torrelio/location/LocationAvailability;", "GetGetLocationAvailabilityHandler")]
			get {
				const string __id = "getLocationAvailability.()Lcom/galvorio/torrelio/location/LocationAvailability;";

				try {
					// The local reference from Java is taken over by GetObject; a null Java result
					// becomes null here.
					JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationAvailability> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setLocationAvailability", "(Lcom/galvorio/torrelio/location/LocationAvailability;)V", "GetSetLocationAvailability_Lcom_galvorio_torrelio_location_LocationAvailability_Handler")]
			set {
				const string __id = "setLocationAvailability.(Lcom/galvorio/torrelio/location/LocationAvailability;)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null is sent as a zero handle, so assigning null clears the value on the
					// Java side.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for getLocationResult, built once and reused; it is reached only through
		/// the name in the Register attribute, hence the warning suppression.
		/// </summary>
		static Delegate cb_getLocationResult;
#pragma warning disable 0169
		static Delegate GetGetLocationResultHandler ()
		{
			if (cb_getLocationResult == null)
				cb_getLocationResult = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocationResult);
			return cb_getLocationResult;
		}

		static IntPtr n_GetLocationResult (IntPtr jnienv, IntPtr native__this)
		{
			// Same ownership rule as the availability callback: the caller keeps native__this, and
			// Java gets a new local reference or zero.
			RequestLocationUpdatesResponse __this = global::Java.Lang.Object.GetObject<RequestLocationUpdatesResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.LocationResult);
		}
#pragma warning restore 0169

		static Delegate cb_setLocationResult_Lcom_galvorio_torrelio_location_LocationResult_;
#pragma warning disable 0169
		static Delegate GetSetLocationResult_Lcom_galvorio_torrelio_location_LocationResult_Handler ()
		{
			if (cb_setLocationResult_Lcom_galvorio_torrelio_location_LocationResult_ == null)
				cb_setLocationResult_Lcom_galvorio_torrelio_location_LocationResult_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLocationResult_Lcom_galvorio_torrelio_location_LocationResult_);
			return cb_setLocationResult_Lcom_galvorio_torrelio_location_LocationResult_;
		}

		static void n_SetLocationResult_Lcom_galvorio_torrelio_location_LocationResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			RequestLocationUpdatesResponse __this = global::Java.Lang.Object.GetObject<RequestLocationUpdatesResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the incoming handle without taking ownership; zero becomes a null
			// LocationResult.
			global::Com.Galvorio.Torrelio.Location.LocationResult p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationResult> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.LocationResult = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.updates']/class[@name='RequestLocationUpdatesResponse']/method[@name='getLocationResult' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.updates']/class[@name='RequestLocationUpdatesResponse']/method[@name='setLocationResult' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.location.LocationResult']]"
		public virtual unsafe global::Com.Galvorio.Torrelio.Location.LocationResult LocationResult {
			[Register ("getLocationResult", "()Lcom/galvorio/torrelio/location/LocationResult;", "GetGetLocationResultHandler")]
			get {
				const string __id = "getLocationResult.()Lcom/galvorio/torrelio/location/LocationResult;";

				try {
					// __id holds the exact JNI signature; a signature that does not match the Java
					// method makes the lookup fail.
					JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setLocationResult", "(Lcom/galvorio/torrelio/location/LocationResult;)V", "GetSetLocationResult_Lcom_galvorio_torrelio_location_LocationResult_Handler")]
			set {
				const string __id = "setLocationResult.(Lcom/galvorio/torrelio/location/LocationResult;)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// As with LocationAvailability, null is sent to Java as a zero handle.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

	}
}
