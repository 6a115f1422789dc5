/*
 * Wraps a Java LocationAvailability object and exposes its one boolean getter,
 * isLocationAvailable, as IsLocationAvailable. The class is sealed and its constructor is
 * internal, so instances come from the runtime wrapping references that Java hands back.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='LocationAvailability']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/LocationAvailability", DoNotGenerateAcw=true)]
	public sealed partial class LocationAvailability : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/LocationAvailability", typeof (LocationAvailability));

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
		/// The runtime uses this when a Java reference must be shown as this type; transfer decides
		/// whether the wrapper owns that reference and later frees it.
		/// </summary>
		internal LocationAvailability (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public unsafe bool IsLocationAvailable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='LocationAvailability']/method[@name='isLocationAvailable' and count(parameter)=0]"
			[Register ("isLocationAvailable", "()Z", "")]
			get {
				// Key into the _members cache: the Java method name plus its JNI signature, where
				// ()Z means no arguments and a boolean result.
				const string __id = "isLocationAvailable.()Z";
				try {
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
				} finally {
				}
			}
		}
	}
}
