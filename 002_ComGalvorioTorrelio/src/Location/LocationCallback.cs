/*
 * Binds the Java LocationCallback class so that managed code can create it and override
 * OnLocationResult. The public constructor builds the Java object, or the Java wrapper of a
 * managed subclass, and attaches it. When Java calls onLocationResult on a subclass's wrapper, the
 * registered handler routes the call through n_OnLocationResult into the managed override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='LocationCallback']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/LocationCallback", DoNotGenerateAcw=true)]
	public partial class LocationCallback : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/LocationCallback", typeof (LocationCallback));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected LocationCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='LocationCallback']/constructor[@name='LocationCallback' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe LocationCallback () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// Returns early when a handle is already set, as happens when Java created the object
			// itself and the runtime is now running this constructor for it; otherwise a second
			// Java object would be made.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// These three calls must run in this order. The Java object is made first (for a
				// managed subclass it is only allocated), then the handle is attached so that
				// callbacks during Java's constructor can find this peer, and only then is
				// construction finished.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		static Delegate cb_onLocationResult_Lcom_galvorio_torrelio_location_LocationResult_;
#pragma warning disable 0169
		/// <summary>
		/// OnLocationResult's Register attribute names this method. The runtime calls it when
		/// binding a managed subclass's Java method to native code, and the delegate is built once
		/// and kept in the field above.
		/// </summary>
		static Delegate GetOnLocationResult_Lcom_galvorio_torrelio_location_LocationResult_Handler ()
		{
			if (cb_onLocationResult_Lcom_galvorio_torrelio_location_LocationResult_ == null)
				cb_onLocationResult_Lcom_galvorio_torrelio_location_LocationResult_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnLocationResult_Lcom_galvorio_torrelio_location_LocationResult_);
			return cb_onLocationResult_Lcom_galvorio_torrelio_location_LocationResult_;
		}

		static void n_OnLocationResult_Lcom_galvorio_torrelio_location_LocationResult_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because both references belong to the Java caller, so the
			// wrappers must not free them.
			global::Com.Galvorio.Torrelio.Location.LocationCallback __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Galvorio.Torrelio.Location.LocationResult p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.LocationResult> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnLocationResult (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='LocationCallback']/method[@name='onLocationResult' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.location.LocationResult']]"
		[Register ("onLocationResult", "(Lcom/galvorio/torrelio/location/LocationResult;)V", "GetOnLocationResult_Lcom_galvorio_torrelio_location_LocationResult_Handler")]
		public virtual unsafe void OnLocationResult (global::Com.Galvorio.Torrelio.Location.LocationResult p0)
		{
			const string __id = "onLocationResult.(Lcom/galvorio/torrelio/location/LocationResult;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// For a managed subclass that calls base.OnLocationResult, this becomes a
				// nonvirtual call to the Java method, so Java does not route it back into the
				// override and loop.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}
	}
}
