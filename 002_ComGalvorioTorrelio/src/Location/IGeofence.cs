/*
 * Declares the managed face of the Java Geofence interface, which has no members. The Register
 * attribute names the invoker class that the runtime uses to present any Java object implementing
 * Geofence as an IGeofence.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.galvorio.torrelio.location']/interface[@name='Geofence']"
	[Register ("com/galvorio/torrelio/location/Geofence", "", "Com.Galvorio.Torrelio.Location.IGeofenceInvoker")]
	public partial interface IGeofence : IJavaObject {
	}

	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/Geofence", DoNotGenerateAcw=true)]
	internal partial class IGeofenceInvoker : global::Java.Lang.Object, IGeofence {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/Geofence", typeof (IGeofenceInvoker));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Takes over the given JNI handle as the transfer value directs; the runtime builds the
		/// wrapper this way.
		/// </summary>
		public IGeofenceInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}
}
