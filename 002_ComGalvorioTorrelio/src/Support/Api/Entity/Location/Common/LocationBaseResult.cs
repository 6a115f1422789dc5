/*
 * Wraps a Java Result subclass that holds a single LocationBaseResponse. The response is exposed
 * as a read/write property backed by Java's getLocationBaseResponse and setLocationBaseResponse,
 * which are called through _members. The static n_ handlers let Java invoke a managed override of
 * that property. It shares Result as a base class with CheckLocationSettingsResult, but it stores
 * the base response type rather than the check-settings response.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common
{
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/common/LocationBaseResult", DoNotGenerateAcw=true)]
	public partial class LocationBaseResult : global::Com.Galvorio.Torrelio.Support.Api.Client.Result
	{
		/// <summary>
		/// JNI class handle of this type; it hides the class_ref inherited from Result.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Supplies this class's member table so inherited helpers look up methods on the right
		/// Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares this class handle and ThresholdType below against an instance's
		/// actual type when it chooses how to dispatch a call.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts a Java object that already exists; transfer decides ownership of javaReference.
		/// </summary>
		protected LocationBaseResult (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Getter callback delegate, created on first use by the handler below and reused later.
		/// </summary>
		static Delegate cb_getLocationBaseResponse;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this method by the name given in the getter's Register attribute when
		/// it registers native methods.
		/// </summary>
		static Delegate GetGetLocationBaseResponseHandler ()
		{
			if (cb_getLocationBaseResponse == null)
				cb_getLocationBaseResponse = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLocationBaseResponse);
			return cb_getLocationBaseResponse;
		}

		static IntPtr n_GetLocationBaseResponse (IntPtr jnienv, IntPtr native__this)
		{
			// The Java caller keeps ownership of native__this, so the peer lookup uses
			// DoNotTransfer.
			global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseResult __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The value comes from the property, which may be overridden, and is returned as a new
			// local reference; null maps to zero.
			return JNIEnv.ToLocalJniHandle (__this.LocationBaseResponse);
		}
#pragma warning restore 0169

		static Delegate cb_setLocationBaseResponse_Lcom_galvorio_torrelio_support_api_entity_location_common_LocationBaseResponse_;
#pragma warning disable 0169
		static Delegate GetSetLocationBaseResponse_Lcom_galvorio_torrelio_support_api_entity_location_common_LocationBaseResponse_Handler ()
		{
			if (cb_setLocationBaseResponse_Lcom_galvorio_torrelio_support_api_entity_location_common_LocationBaseResponse_ == null)
				cb_setLocationBaseResponse_Lcom_galvorio_torrelio_support_api_entity_location_common_LocationBaseResponse_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetLocationBaseResponse_Lcom_galvorio_torrelio_support_api_entity_location_common_LocationBaseResponse_);
			return cb_setLocationBaseResponse_Lcom_galvorio_torrelio_support_api_entity_location_common_LocationBaseResponse_;
		}

		static void n_SetLocationBaseResponse_Lcom_galvorio_torrelio_support_api_entity_location_common_LocationBaseResponse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseResult __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A zero native_p0 turns into null, letting Java clear the stored response through a
			// managed override.
			global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseResponse? p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseResponse> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.LocationBaseResponse = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationBaseResult']/constructor[@name='LocationBaseResult' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe LocationBaseResult () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when the runtime has already bound this peer to one.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// The handle must be stored before FinishCreateInstance so callbacks made during
				// Java construction find this object; the local reference is taken over.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationBaseResult']/method[@name='getLocationBaseResponse' and count(parameter)=0]"
		[global::Android.Runtime.Register ("getLocationBaseResponse", "()Lcom/galvorio/torrelio/support/api/entity/location/common/LocationBaseResponse;", "GetGetLocationBaseResponseHandler")]
		public virtual unsafe global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseResponse? LocationBaseResponse {
			[global::Android.Runtime.Register ("getLocationBaseResponse", "()Lcom/galvorio/torrelio/support/api/entity/location/common/LocationBaseResponse;", "GetGetLocationBaseResponseHandler")]
			get {
				const string __id = "getLocationBaseResponse.()Lcom/galvorio/torrelio/support/api/entity/location/common/LocationBaseResponse;";
				try {
					// Calls the Java getter virtually, so subclass overrides run.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The wrapper owns the returned local reference; a Java null gives null.
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[global::Android.Runtime.Register ("setLocationBaseResponse", "(Lcom/galvorio/torrelio/support/api/entity/location/common/LocationBaseResponse;)V", "GetSetLocationBaseResponse_Lcom_galvorio_torrelio_support_api_entity_location_common_LocationBaseResponse_Handler")]
			set {
				const string __id = "setLocationBaseResponse.(Lcom/galvorio/torrelio/support/api/entity/location/common/LocationBaseResponse;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Sends a zero handle for null, so Java stores null.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Member table named by the JNI class path; its cached method IDs serve both accessors and
		/// the constructor.
		/// </summary>
		internal static  readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/common/LocationBaseResult", typeof (LocationBaseResult));
	}
}
