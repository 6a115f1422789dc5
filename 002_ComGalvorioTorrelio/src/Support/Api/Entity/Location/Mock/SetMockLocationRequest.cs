/*
 * Wraps the Java request SetMockLocationRequest so .NET code can create one from an Android
 * Context and set the Android Location it carries. Constructing the wrapper constructs the Java
 * object, and the wrapper keeps only its handle. MockLocation sends every read and write to the
 * Java getMockLocation and setMockLocation methods, so the location lives only on the Java side.
 * The n_ methods handle the reverse direction, letting Java reach a managed subclass that
 * overrides MockLocation.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Mock {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.mock']/class[@name='SetMockLocationRequest']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/mock/SetMockLocationRequest", DoNotGenerateAcw=true)]
	public partial class SetMockLocationRequest : global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseRequest {
		/// <summary>
		/// Handle of the Java class this wrapper binds, resolved through _members and hiding the
		/// base request's class_ref.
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

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object, for example one returned from a Java call, instead of
		/// creating a new one.
		/// </summary>
		protected SetMockLocationRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/mock/SetMockLocationRequest", typeof (SetMockLocationRequest));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.mock']/class[@name='SetMockLocationRequest']/constructor[@name='SetMockLocationRequest' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe SetMockLocationRequest (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips construction when a Java object is already attached, so exactly one Java
			// instance backs this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The Context goes across as its JNI handle, or zero for null. Start and Finish
				// get the same signature and the same argument array, because for a subclass type
				// the constructor may run in Finish rather than in Start.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Created once on demand for the Java-to-managed getter path and kept for later requests.
		/// </summary>
		static Delegate cb_getMockLocation;
#pragma warning disable 0169
		static Delegate GetGetMockLocationHandler ()
		{
			if (cb_getMockLocation == null)
				cb_getMockLocation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMockLocation);
			return cb_getMockLocation;
		}

		static IntPtr n_GetMockLocation (IntPtr jnienv, IntPtr native__this)
		{
			// The JNI caller still owns native__this, so DoNotTransfer keeps the wrapper from
			// releasing it. The returned Location goes back as a new local reference, or zero if
			// none is set.
			SetMockLocationRequest __this = global::Java.Lang.Object.GetObject<SetMockLocationRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.MockLocation);
		}
#pragma warning restore 0169

		static Delegate cb_setMockLocation_Landroid_location_Location_;
#pragma warning disable 0169
		static Delegate GetSetMockLocation_Landroid_location_Location_Handler ()
		{
			if (cb_setMockLocation_Landroid_location_Location_ == null)
				cb_setMockLocation_Landroid_location_Location_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetMockLocation_Landroid_location_Location_);
			return cb_setMockLocation_Landroid_location_Location_;
		}

		static void n_SetMockLocation_Landroid_location_Location_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			SetMockLocationRequest __this = global::Java.Lang.Object.GetObject<SetMockLocationRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A zero native_p0 becomes a null Location, and assigning it passes null on to the
			// Java setter.
			global::Android.Locations.Location p0 = global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.MockLocation = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.mock']/class[@name='SetMockLocationRequest']/method[@name='getMockLocation' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.mock']/class[@name='SetMockLocationRequest']/method[@name='setMockLocation' and count(parameter)=1 and parameter[1][@type='android.location.Location']]"
		public virtual unsafe global::Android.Locations.Location MockLocation {
			[Register ("getMockLocation", "()Landroid/location/Location;", "GetGetMockLocationHandler")]
			get {
				const string __id = "getMockLocation.()Landroid/location/Location;";

				try {
					// Java's result arrives as a local reference that GetObject takes over; a null
					// Java result becomes a null Location.
					JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
			[Register ("setMockLocation", "(Landroid/location/Location;)V", "GetSetMockLocation_Landroid_location_Location_Handler")]
			set {
				const string __id = "setMockLocation.(Landroid/location/Location;)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Null maps to a zero handle, so clearing the property sends null to
					// setMockLocation.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

	}
}
