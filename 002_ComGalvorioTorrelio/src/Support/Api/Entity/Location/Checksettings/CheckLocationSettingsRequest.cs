/*
 * Wraps a Java request object that carries one LocationSettingsRequest for a location-settings
 * check. The value is exposed as a read/write property whose getter and setter call Java's
 * getLocationSettingsRequest and setLocationSettingsRequest through the shared _members table. The
 * public constructor creates the Java object from an Android Context, and the protected one adopts
 * a Java reference that already exists. The static n_ callbacks carry calls the other way: when
 * Java calls an accessor on an object whose managed type overrides the property, the handler's
 * delegate finds the managed peer and forwards the call to it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings
{
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/checksettings/CheckLocationSettingsRequest", DoNotGenerateAcw=true)]
	public partial class CheckLocationSettingsRequest : global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseRequest
	{
		/// <summary>
		/// Raw JNI class handle for the Java class named in _members. The new modifier hides the
		/// base class's class_ref, so lookups through this type use this class instead of the base
		/// request class.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this type's member table makes the inherited invocation helpers look up method
		/// IDs on this Java class, not on LocationBaseRequest.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType give the runtime this wrapper's Java class and managed
		/// type. The runtime compares them with an instance's actual type when it decides how to
		/// dispatch a call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime calls this when it wraps a Java object that already exists; transfer says
		/// whether the wrapper takes over the given reference.
		/// </summary>
		protected CheckLocationSettingsRequest (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.checksettings']/class[@name='CheckLocationSettingsRequest']/constructor[@name='CheckLocationSettingsRequest' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe CheckLocationSettingsRequest (global::Android.Content.Context? p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached, for example when Java
			// created it and the runtime built this peer for it. Creating a second Java object
			// here would orphan the first, so construction stops.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context reaches the Java constructor as a null reference, because it is
				// passed as a zero handle.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", ((object) this).GetType (), __args);
				// The handle is stored before FinishCreateInstance runs the Java constructor, so a
				// callback from that constructor into an overridden method finds this peer.
				// TransferLocalRef lets the wrapper take over the local reference and release it.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Caches the getter callback delegate; it is built on first request and reused after that.
		/// </summary>
		static Delegate cb_getLocationSettingsRequest;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on the getter names this method, so the runtime calls it when it
		/// registers native methods for a Java subclass of a managed override.
		/// </summary>
		static Delegate GetGetLocationSettingsRequestHandler ()
		{
			if (cb_getLocationSettingsRequest == null)
				cb_getLocationSettingsRequest = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocationSettingsRequest);
			return cb_getLocationSettingsRequest;
		}

		static IntPtr n_GetLocationSettingsRequest (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the Java caller still owns native__this. The ! asserts
			// that a live Java call always has a managed peer.
			global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsRequest __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the property, which may be a managed override, and returns a new local
			// reference to the result; a null value comes back as a zero handle.
			return JNIEnv.ToLocalJniHandle (__this.LocationSettingsRequest);
		}
#pragma warning restore 0169

		static Delegate cb_setLocationSettingsRequest_Lcom_galvorio_torrelio_location_LocationSettingsRequest_;
#pragma warning disable 0169
		static Delegate GetSetLocationSettingsRequest_Lcom_galvorio_torrelio_location_LocationSettingsRequest_Handler ()
		{
			if (cb_setLocationSettingsRequest_Lcom_galvorio_torrelio_location_LocationSettingsRequest_ == null)
				cb_setLocationSettingsRequest_Lcom_galvorio_torrelio_location_LocationSettingsRequest_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLocationSettingsRequest_Lcom_galvorio_torrelio_location_LocationSettingsRequest_);
			return cb_setLocationSettingsRequest_Lcom_galvorio_torrelio_location_LocationSettingsRequest_;
		}

		static void n_SetLocationSettingsRequest_Lcom_galvorio_torrelio_location_LocationSettingsRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsRequest __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A zero native_p0 gives a null p0, so Java can clear the value through an override;
			// ownership stays with the caller.
			global::Com.Galvorio.Torrelio.Location.LocationSettingsRequest? p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationSettingsRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.LocationSettingsRequest = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.checksettings']/class[@name='CheckLocationSettingsRequest']/method[@name='getLocationSettingsRequest' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getLocationSettingsRequest", "()Lcom/galvorio/torrelio/location/LocationSettingsRequest;", "GetGetLocationSettingsRequestHandler")]
		public virtual unsafe global::Com.Galvorio.Torrelio.Location.LocationSettingsRequest? LocationSettingsRequest {
			[global::Android.Runtime.Register ("getLocationSettingsRequest", "()Lcom/galvorio/torrelio/location/LocationSettingsRequest;", "GetGetLocationSettingsRequestHandler")]
			get {
				const string __id = "getLocationSettingsRequest.()Lcom/galvorio/torrelio/location/LocationSettingsRequest;";
				try {
					// Calls the Java getter virtually with no arguments, so an override in a Java
					// subclass still runs.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef hands the returned local reference to the wrapper, which
					// releases it; a Java null comes back as null.
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationSettingsRequest> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setLocationSettingsRequest", "(Lcom/galvorio/torrelio/location/LocationSettingsRequest;)V", "GetSetLocationSettingsRequest_Lcom_galvorio_torrelio_location_LocationSettingsRequest_Handler")]
			set {
				const string __id = "setLocationSettingsRequest.(Lcom/galvorio/torrelio/location/LocationSettingsRequest;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is sent as a zero handle, which Java receives as null.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Holds one member table for this class, keyed by its JNI class name. The constructor and
		/// both accessors cache their method IDs here, so the name must match the Java class
		/// exactly or every lookup fails.
		/// </summary>
		internal static  readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/checksettings/CheckLocationSettingsRequest", typeof (CheckLocationSettingsRequest));
	}
}
