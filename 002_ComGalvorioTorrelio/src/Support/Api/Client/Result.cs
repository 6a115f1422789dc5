/*
 * Binds the Java class Result, which has no members of its own. Unlike the sealed types here it is
 * open, and its protected handle constructor lets managed subclasses be wrapped around existing
 * Java objects.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Client {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.support.api.client']/class[@name='Result']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/client/Result", DoNotGenerateAcw=true)]
	public partial class Result : global::Java.Lang.Object {
		/// <summary>
		/// Caches the Java class reference that class_ref and ThresholdClass return.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/client/Result", typeof (Result));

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

		protected Result (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
