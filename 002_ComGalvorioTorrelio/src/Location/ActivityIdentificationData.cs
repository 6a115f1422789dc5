/*
 * Wraps a Java ActivityIdentificationData object so that managed code can read two int values from
 * it. The class is sealed and its only constructor is internal, so instances come only from the
 * runtime wrapping an existing Java reference. Each property getter calls the matching Java getter
 * through the shared _members cache.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationData']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/ActivityIdentificationData", DoNotGenerateAcw=true)]
	public sealed partial class ActivityIdentificationData : global::Java.Lang.Object {
		/// <summary>
		/// Looks up the Java class and caches method IDs under the name-and-signature keys used by
		/// the getters below. It is shared by all instances.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/ActivityIdentificationData", typeof (ActivityIdentificationData));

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

		internal ActivityIdentificationData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public unsafe int IdentificationActivity {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationData']/method[@name='getIdentificationActivity' and count(parameter)=0]"
			[Register ("getIdentificationActivity", "()I", "")]
			get {
				const string __id = "getIdentificationActivity.()I";
				try {
				// The class is sealed, so no managed subclass can exist, and a plain virtual JNI
				// call is enough.
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				} finally {
				}
			}
		}

		public unsafe int Possibility {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationData']/method[@name='getPossibility' and count(parameter)=0]"
			[Register ("getPossibility", "()I", "")]
			get {
				const string __id = "getPossibility.()I";
				try {
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				} finally {
				}
			}
		}
	}
}
