/*
 * Wraps the Java response of a location-settings check, which holds one LocationSettingsResponse
 * behind a read/write property. Managed reads and writes go to Java's getLocationSettingsResponse
 * and setLocationSettingsResponse through _members, and the static n_ handlers route Java calls
 * back into the property when a managed subclass overrides it. An instance is created either by
 * the parameterless constructor, which allocates a new Java object, or by the protected
 * constructor, which adopts an existing reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings
{
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/checksettings/CheckLocationSettingsResponse", DoNotGenerateAcw=true)]
	public partial class CheckLocationSettingsResponse : global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseResponse
	{
		/// <summary>
		/// JNI class handle for this response class; it hides the class_ref of LocationBaseResponse
		/// so lookups through this type use the subclass.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The inherited call helpers use the table returned here, so method IDs are resolved
		/// against this class's JNI name.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares this class handle and ThresholdType below with an instance's actual
		/// type when it chooses how to dispatch a call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts an existing Java object, such as one Java returned; transfer controls who
		/// releases the incoming reference.
		/// </summary>
		protected CheckLocationSettingsResponse (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The getter delegate is created lazily by the handler below and kept for later
		/// registrations.
		/// </summary>
		static Delegate cb_getLocationSettingsResponse;
#pragma warning disable 0169
		static Delegate GetGetLocationSettingsResponseHandler ()
		{
			if (cb_getLocationSettingsResponse == null)
				cb_getLocationSettingsResponse = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocationSettingsResponse);
			return cb_getLocationSettingsResponse;
		}

		static IntPtr n_GetLocationSettingsResponse (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer without taking ownership of native__this, because the
			// reference belongs to the Java caller.
			global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsResponse __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Goes through the property so that a managed override supplies the value; the result
			// is returned as a fresh local reference, and null becomes zero.
			return JNIEnv.ToLocalJniHandle (__this.LocationSettingsResponse);
		}
#pragma warning restore 0169

		static Delegate cb_setLocationSettingsResponse_Lcom_galvorio_torrelio_location_LocationSettingsResponse_;
#pragma warning disable 0169
		static Delegate GetSetLocationSettingsResponse_Lcom_galvorio_torrelio_location_LocationSettingsResponse_Handler ()
		{
			if (cb_setLocationSettingsResponse_Lcom_galvorio_torrelio_location_LocationSettingsResponse_ == null)
				cb_setLocationSettingsResponse_Lcom_galvorio_torrelio_location_LocationSettingsResponse_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLocationSettingsResponse_Lcom_galvorio_torrelio_location_LocationSettingsResponse_);
			return cb_setLocationSettingsResponse_Lcom_galvorio_torrelio_location_LocationSettingsResponse_;
		}

		static void n_SetLocationSettingsResponse_Lcom_galvorio_torrelio_location_LocationSettingsResponse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsResponse __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// native_p0 is wrapped without ownership; a zero handle gives null, which the setter
			// then forwards unchanged.
			global::Com.Galvorio.Torrelio.Location.LocationSettingsResponse? p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationSettingsResponse> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.LocationSettingsResponse = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.checksettings']/class[@name='CheckLocationSettingsResponse']/constructor[@name='CheckLocationSettingsResponse' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CheckLocationSettingsResponse () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the runtime has already attached a handle, for instance while activating a peer
			// for a Java-created object, no new Java instance is made.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// Storing the handle before FinishCreateInstance lets callbacks raised by the Java
				// constructor resolve to this object.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.checksettings']/class[@name='CheckLocationSettingsResponse']/method[@name='getLocationSettingsResponse' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getLocationSettingsResponse", "()Lcom/galvorio/torrelio/location/LocationSettingsResponse;", "GetGetLocationSettingsResponseHandler")]
		public virtual unsafe global::Com.Galvorio.Torrelio.Location.LocationSettingsResponse? LocationSettingsResponse {
			[global::Android.Runtime.Register ("getLocationSettingsResponse", "()Lcom/galvorio/torrelio/location/LocationSettingsResponse;", "GetGetLocationSettingsResponseHandler")]
			get {
				const string __id = "getLocationSettingsResponse.()Lcom/galvorio/torrelio/location/LocationSettingsResponse;";
				try {
					// Invokes the Java getter virtually with no arguments; a Java-side override is
					// honoured.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The wrapper takes over the returned local reference; a Java null result
					// comes back as null.
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationSettingsResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setLocationSettingsResponse", "(Lcom/galvorio/torrelio/location/LocationSettingsResponse;)V", "GetSetLocationSettingsResponse_Lcom_galvorio_torrelio_location_LocationSettingsResponse_Handler")]
			set {
				const string __id = "setLocationSettingsResponse.(Lcom/galvorio/torrelio/location/LocationSettingsResponse;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Passing null sends a zero handle, so the Java field is set to null rather
					// than left unchanged.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// This one table, named by the JNI class path, serves the constructor and both accessors;
		/// a mismatched name would break every lookup.
		/// </summary>
		internal static  readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/checksettings/CheckLocationSettingsResponse", typeof (CheckLocationSettingsResponse));
	}
}
