/*
 * Wraps a Java LocationResult and exposes what its getLastLocation returns as an Android Location.
 * Only the runtime creates instances, through the internal handle constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='LocationResult']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/LocationResult", DoNotGenerateAcw=true)]
	public sealed partial class LocationResult : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/LocationResult", typeof (LocationResult));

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

		internal LocationResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public unsafe global::Android.Locations.Location LastLocation {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='LocationResult']/method[@name='getLastLocation' and count(parameter)=0]"
			[Register ("getLastLocation", "()Landroid/location/Location;", "")]
			get {
				// Lookup key: the method name plus its JNI signature, a no-argument method
				// returning android.location.Location.
				const string __id = "getLastLocation.()Landroid/location/Location;";
				try {
				// The Java call returns a local reference. GetObject with TransferLocalRef takes
				// it over and frees it, and a null reference gives null.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}
	}
}
