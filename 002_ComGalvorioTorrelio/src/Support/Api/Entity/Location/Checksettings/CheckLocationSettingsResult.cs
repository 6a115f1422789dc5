/*
 * Wraps a Java Result subclass that carries the CheckLocationSettingsResponse from the response
 * wrapper. It chains the three check-settings types: this result holds a response, and the
 * response in turn holds a LocationSettingsResponse. Managed code reads and writes the response
 * through getCheckLocationSettingsResponse and setCheckLocationSettingsResponse, resolved via
 * _members. Java can also call those accessors and reach a managed override through the cached n_
 * callbacks. Instances come from the parameterless constructor, which creates a Java object, or
 * from the protected constructor, which adopts an existing reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings
{
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/checksettings/CheckLocationSettingsResult", DoNotGenerateAcw=true)]
	public partial class CheckLocationSettingsResult : global::Com.Galvorio.Torrelio.Support.Api.Client.Result
	{
		/// <summary>
		/// JNI handle of this result class; the new modifier shadows the class_ref of Result so
		/// lookups through this type use the subclass.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Overriding the member table makes inherited invocations resolve against this class
		/// rather than Result.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime checks this class handle and ThresholdType below against an instance's real
		/// type to decide how calls are dispatched.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java result that already exists; transfer tells the wrapper whether it now owns
		/// the reference.
		/// </summary>
		protected CheckLocationSettingsResult (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.checksettings']/class[@name='CheckLocationSettingsResult']/constructor[@name='CheckLocationSettingsResult' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe CheckLocationSettingsResult () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the runtime attached this peer to an existing
			// Java object, so a new one must not be created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// StartCreateInstance receives the actual managed type, which may be a subclass,
				// so the matching Java class is instantiated.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// The handle is set before the Java constructor runs in FinishCreateInstance, so
				// callbacks made during construction resolve to this peer; the local reference is
				// handed over to the wrapper.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for Java calls to the getter; the handler below builds it once and
		/// returns it afterwards.
		/// </summary>
		static Delegate cb_getCheckLocationSettingsResponse;
#pragma warning disable 0169
		static Delegate GetGetCheckLocationSettingsResponseHandler ()
		{
			if (cb_getCheckLocationSettingsResponse == null)
				cb_getCheckLocationSettingsResponse = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCheckLocationSettingsResponse);
			return cb_getCheckLocationSettingsResponse;
		}

		static IntPtr n_GetCheckLocationSettingsResponse (IntPtr jnienv, IntPtr native__this)
		{
			// Gets the managed peer for the Java receiver without taking ownership of its
			// reference.
			global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsResult __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Reads the response through the property, so a managed override decides the value; it
			// returns a new local reference, and null becomes a zero handle.
			return JNIEnv.ToLocalJniHandle (__this.CheckLocationSettingsResponse);
		}
#pragma warning restore 0169

		static Delegate cb_setCheckLocationSettingsResponse_Lcom_galvorio_torrelio_support_api_entity_location_checksettings_CheckLocationSettingsResponse_;
#pragma warning disable 0169
		static Delegate GetSetCheckLocationSettingsResponse_Lcom_galvorio_torrelio_support_api_entity_location_checksettings_CheckLocationSettingsResponse_Handler ()
		{
			if (cb_setCheckLocationSettingsResponse_Lcom_galvorio_torrelio_support_api_entity_location_checksettings_CheckLocationSettingsResponse_ == null)
				cb_setCheckLocationSettingsResponse_Lcom_galvorio_torrelio_support_api_entity_location_checksettings_CheckLocationSettingsResponse_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCheckLocationSettingsResponse_Lcom_galvorio_torrelio_support_api_entity_location_checksettings_CheckLocationSettingsResponse_);
			return cb_setCheckLocationSettingsResponse_Lcom_galvorio_torrelio_support_api_entity_location_checksettings_CheckLocationSettingsResponse_;
		}

		static void n_SetCheckLocationSettingsResponse_Lcom_galvorio_torrelio_support_api_entity_location_checksettings_CheckLocationSettingsResponse_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsResult __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsResult> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the incoming response without taking ownership; a zero handle becomes null and
			// is passed to the setter as a clear.
			global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsResponse? p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsResponse> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.CheckLocationSettingsResponse = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.checksettings']/class[@name='CheckLocationSettingsResult']/method[@name='getCheckLocationSettingsResponse' and count(parameter)=0]"
		[Register ("getCheckLocationSettingsResponse", "()Lcom/galvorio/torrelio/support/api/entity/location/checksettings/CheckLocationSettingsResponse;", "GetGetCheckLocationSettingsResponseHandler")]
		public virtual unsafe global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsResponse? CheckLocationSettingsResponse {
			[Register ("getCheckLocationSettingsResponse", "()Lcom/galvorio/torrelio/support/api/entity/location/checksettings/CheckLocationSettingsResponse;", "GetGetCheckLocationSettingsResponseHandler")]
			get  {
				const string __id = "getCheckLocationSettingsResponse.()Lcom/galvorio/torrelio/support/api/entity/location/checksettings/CheckLocationSettingsResponse;";
				try {
					// Virtual call with no arguments, so a Java override of
					// getCheckLocationSettingsResponse still applies.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// The returned local reference passes to the new wrapper; a Java null is
					// returned as null.
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Checksettings.CheckLocationSettingsResponse> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			[Register ("setCheckLocationSettingsResponse", "(Lcom/galvorio/torrelio/support/api/entity/location/checksettings/CheckLocationSettingsResponse;)V", "GetSetCheckLocationSettingsResponse_Lcom_galvorio_torrelio_support_api_entity_location_checksettings_CheckLocationSettingsResponse_Handler")]
			set  {
				const string __id = "setCheckLocationSettingsResponse.(Lcom/galvorio/torrelio/support/api/entity/location/checksettings/CheckLocationSettingsResponse;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// null maps to a zero handle, i.e. Java null; otherwise the response's own
					// handle is passed.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : value.Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Per-class member table keyed by the JNI class name; every method ID used above is cached
		/// here.
		/// </summary>
		internal static  readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/checksettings/CheckLocationSettingsResult", typeof (CheckLocationSettingsResult));
	}
}
