/*
 * Lets .NET code use the Java class GetLocationAvailabilityResponse through a managed wrapper with
 * a single property, LocationAvailability. The property's get and set call the Java object's
 * methods over JNI, and the wrapper has no managed field for the value. The public constructor
 * creates the Java instance, and the protected one wraps a Java object that already exists. The n_
 * callbacks carry Java calls back to a managed override of the property, and every member goes
 * through the shared _members lookup.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Locationavailability {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.locationavailability']/class[@name='GetLocationAvailabilityResponse']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/locationavailability/GetLocationAvailabilityResponse", DoNotGenerateAcw=true)]
	public partial class GetLocationAvailabilityResponse : global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseResponse, global::Com.Galvorio.Torrelio.Core.Aidl.IMessageEntity {
		/// <summary>
		/// The JNI class handle, looked up once through _members; `new` hides the base class's own
		/// class_ref so each wrapper reports its own Java class.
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
		/// ThresholdClass and ThresholdType tell the Java.Lang.Object base which exact class this
		/// wrapper binds, so calls on a managed subclass can be told apart from calls on this type.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime needs a wrapper for an existing Java object; transfer decides
		/// whether this wrapper takes over the reference or leaves it with the caller.
		/// </summary>
		protected GetLocationAvailabilityResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/locationavailability/GetLocationAvailabilityResponse", typeof (GetLocationAvailabilityResponse));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.locationavailability']/class[@name='GetLocationAvailabilityResponse']/constructor[@name='GetLocationAvailabilityResponse' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe GetLocationAvailabilityResponse () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object is already attached to this wrapper, and
			// creating another would leave it orphaned.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Start makes the Java object for GetType(), which may be a managed subclass.
				// SetHandle has to run before Finish calls the ()V constructor, so callbacks
				// during construction can find this wrapper. TransferLocalRef gives the local
				// reference to the wrapper to manage.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for the Java-to-managed getter, built on first request and reused
		/// afterwards. It is reached only by name from the Register attribute, which is why warning
		/// 0169 is silenced.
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
			// DoNotTransfer leaves the incoming reference with the JNI caller. ToLocalJniHandle
			// hands Java a new local reference, or zero when the property is null.
			GetLocationAvailabilityResponse __this = global::Java.Lang.Object.GetObject<GetLocationAvailabilityResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.LocationAvailability);
		}
#pragma warning restore 0169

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
			GetLocationAvailabilityResponse __this = global::Java.Lang.Object.GetObject<GetLocationAvailabilityResponse> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Galvorio.Torrelio.Location.LocationAvailability p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationAvailability> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.LocationAvailability = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.locationavailability']/class[@name='GetLocationAvailabilityResponse']/method[@name='getLocationAvailability' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.locationavailability']/class[@name='GetLocationAvailabilityResponse']/method[@name='setLocationAvailability' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.location.LocationAvailability']]"
		public virtual unsafe global::Com.Galvorio.Torrelio.Location.LocationAvailability LocationAvailability {
			[Register ("getLocationAvailability", "()Lcom/galvorio/torrelio/location/LocationAvailability;", "GetGetLocationAvailabilityHandler")]
			get {
				const string __id = "getLocationAvailability.()Lcom/galvorio/torrelio/location/LocationAvailability;";

				try {
					// The call returns a local reference, and GetObject with TransferLocalRef
					// takes it over and returns null if Java returned null. __id joins the method
					// name and its JNI signature, and both must match the Java class.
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
					// A null value is sent as a zero handle, so the Java setter receives null.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

	}
}
