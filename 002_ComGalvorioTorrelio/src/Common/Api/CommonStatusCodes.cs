/*
 * Managed binding for a Java class. _members ties this type to its JNI class name, and the handle
 * and type overrides all read from it so the runtime can find both the Java class and the managed
 * peer type. The protected constructor wraps an existing Java object reference, with transfer
 * saying how ownership of that handle is handled.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Common.Api {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.common.api']/class[@name='CommonStatusCodes']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/common/api/CommonStatusCodes", DoNotGenerateAcw=true)]
	public partial class CommonStatusCodes : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/common/api/CommonStatusCodes", typeof (CommonStatusCodes));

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

		protected CommonStatusCodes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
