/*
 * Presents a Java LocationSettingsResponse to managed code as an opaque object with no members
 * beyond those inherited from Java.Lang.Object. It is sealed and has an internal constructor, so
 * only the runtime creates instances, wrapping references that Java returns.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='LocationSettingsResponse']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/LocationSettingsResponse", DoNotGenerateAcw=true)]
	public sealed partial class LocationSettingsResponse : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/LocationSettingsResponse", typeof (LocationSettingsResponse));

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

		/// <summary>
		/// The transfer value says whether this wrapper takes ownership of javaReference.
		/// </summary>
		internal LocationSettingsResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
