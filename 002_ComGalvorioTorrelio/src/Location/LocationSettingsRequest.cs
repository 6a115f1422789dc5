/*
 * Wraps a Java LocationSettingsRequest as an opaque handle with no callable members of its own, so
 * managed code can only receive it from Java and pass it back. It is sealed, and its only
 * constructor is internal and used by the runtime to wrap existing references.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='LocationSettingsRequest']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/LocationSettingsRequest", DoNotGenerateAcw=true)]
	public sealed partial class LocationSettingsRequest : global::Java.Lang.Object {
		/// <summary>
		/// A per-class cache of the Java class reference that is shared by all instances.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/LocationSettingsRequest", typeof (LocationSettingsRequest));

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

		internal LocationSettingsRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
