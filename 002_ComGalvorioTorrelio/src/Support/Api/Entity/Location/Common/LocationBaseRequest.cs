/*
 * Binds the Java LocationBaseRequest class as an open managed type with no members of its own.
 * Managed code receives instances from Java, or derives from it, through the protected handle
 * constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationBaseRequest']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/common/LocationBaseRequest", DoNotGenerateAcw=true)]
	public partial class LocationBaseRequest : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/common/LocationBaseRequest", typeof (LocationBaseRequest));

		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Together with ThresholdClass, this tells the runtime which managed type and Java class
		/// this binding stands for.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected LocationBaseRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
