/*
 * Wraps the Java class RequestLocationUpdatesResult, a subclass of the client Result, whose one
 * property holds a RequestLocationUpdatesResponse. The property's get and set call the Java object
 * over JNI. A read returns a managed wrapper for the response object that Java holds, and that
 * wrapper exposes the LocationAvailability and LocationResult values. The public constructor
 * creates an empty Java result, and the protected one wraps an existing Java object. As with the
 * other wrappers, the n_ callbacks let Java reach a managed override of the property.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Updates {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.updates']/class[@name='RequestLocationUpdatesResult']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/updates/RequestLocationUpdatesResult", DoNotGenerateAcw=true)]
	public partial class RequestLocationUpdatesResult : global::Com.Galvorio.Torrelio.Support.Api.Client.Result {
		/// <summary>
		/// Handle of this wrapper's Java class, resolved through _members; it hides the Result base
		/// class's own class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Gives the base class the exact managed type so calls on a subclass of this result can be
		/// told apart from calls on the class itself.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used to wrap a Java result that already exists, for example one returned from a Java
		/// call.
		/// </summary>
		protected RequestLocationUpdatesResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/updates/RequestLocationUpdatesResult", typeof (RequestLocationUpdatesResult));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.updates']/class[@name='RequestLocationUpdatesResult']/constructor[@name='RequestLocationUpdatesResult' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe RequestLocationUpdatesResult () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A Java object is already bound when the handle is nonzero, so construction stops
			// here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Creates the Java object for the runtime type and gives its local reference to
				// this wrapper before the ()V constructor runs in Finish. The response property
				// starts at the Java class's default until the setter is called.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for Java calls to getRequestLocationUpdatesResponse, built lazily and then
		/// reused.
		/// </summary>
		static Delegate cb_getRequestLocationUpdatesResponse;
#pragma warning disable 0169
		static Delegate GetGetRequestLocationUpdatesResponseHandler ()
		{
			if (cb_getRequestLocationUpdatesResponse == null)
				cb_getRequestLocationUpdatesResponse = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetRequestLocationUpdatesResponse);
			return cb_getRequestLocationUpdatesResponse;
		}

		static IntPtr n_GetRequestLocationUpdatesResponse (IntPtr jnienv, IntPtr native__this)
		{
			// The wrapper for native__this is found without taking the caller's reference. The
			// response goes back to Java as a new local reference, or zero if unset.
			RequestLocationUpdatesResult __this = global::Java.Lang.Object.GetObject<RequestLocationUpdatesResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.RequestLocationUpdatesResponse);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cache for the setter callback; its name repeats the full JNI parameter type, matching
		/// the connector name in the setter's Register attribute.
		/// </summary>
		static Delegate cb_setRequestLocationUpdatesResponse_Lcom_galvorio_torrelio_support_api_entity_location_updates_RequestLocationUpdatesResponse_;
#pragma warning disable 0169
		static Delegate GetSetRequestLocationUpdatesResponse_Lcom_galvorio_torrelio_support_api_entity_location_updates_RequestLocationUpdatesResponse_Handler ()
		{
			if (cb_setRequestLocationUpdatesResponse_Lcom_galvorio_torrelio_support_api_entity_location_updates_RequestLocationUpdatesResponse_ == null)
				cb_setRequestLocationUpdatesResponse_Lcom_galvorio_torrelio_support_api_entity_location_updates_RequestLocationUpdatesResponse_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRequestLocationUpdatesResponse_Lcom_galvorio_torrelio_support_api_entity_location_updates_RequestLocationUpdatesResponse_);
			return cb_setRequestLocationUpdatesResponse_Lcom_galvorio_torrelio_support_api_entity_location_updates_RequestLocationUpdatesResponse_;
		}

		static void n_SetRequestLocationUpdatesResponse_Lcom_galvorio_torrelio_support_api_entity_location_updates_RequestLocationUpdatesResponse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			RequestLocationUpdatesResult __this = global::Java.Lang.Object.GetObject<RequestLocationUpdatesResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The response handle is wrapped without taking ownership; a zero handle becomes null,
			// which the property setter then passes to Java.
			global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Updates.RequestLocationUpdatesResponse p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Updates.RequestLocationUpdatesResponse> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RequestLocationUpdatesResponse = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.updates']/class[@name='RequestLocationUpdatesResult']/method[@name='getRequestLocationUpdatesResponse' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.updates']/class[@name='RequestLocationUpdatesResult']/method[@name='setRequestLocationUpdatesResponse' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.support.api.entity.location.updates.RequestLocationUpdatesResponse']]"
		public virtual unsafe global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Updates.RequestLocationUpdatesResponse RequestLocationUpdatesResponse {
			[Register ("getRequestLocationUpdatesResponse", "()Lcom/galvorio/torrelio/support/api/entity/location/updates/RequestLocationUpdatesResponse;", "GetGetRequestLocationUpdatesResponseHandler")]
			get {
				const string __id = "getRequestLocationUpdatesResponse.()Lcom/galvorio/torrelio/support/api/entity/location/updates/RequestLocationUpdatesResponse;";

				try {
					// Java returns a local reference to its response object, which GetObject takes
					// over; null comes back as null. Reads of the response's own properties then
					// go through that wrapper to Java.
					JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Updates.RequestLocationUpdatesResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setRequestLocationUpdatesResponse", "(Lcom/galvorio/torrelio/support/api/entity/location/updates/RequestLocationUpdatesResponse;)V", "GetSetRequestLocationUpdatesResponse_Lcom_galvorio_torrelio_support_api_entity_location_updates_RequestLocationUpdatesResponse_Handler")]
			set {
				const string __id = "setRequestLocationUpdatesResponse.(Lcom/galvorio/torrelio/support/api/entity/location/updates/RequestLocationUpdatesResponse;)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null response is passed as a zero handle, so Java's setter receives null.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

	}
}
