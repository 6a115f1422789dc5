/*
 * Holds the peer setup and the Context-taking constructor for a request class whose Java
 * counterpart extends LocationBaseRequest; its list accessors live in the other part of this
 * partial class. Construction creates the Java object through the shared _members lookup and hands
 * the resulting reference to the managed peer.
 */
using System;
using Android.Content;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Activityrecognition
{
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/activityrecognition/RequestActivityConversionRequest", DoNotGenerateAcw=true)]
	public partial class RequestActivityConversionRequest : global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseRequest {
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/activityrecognition/RequestActivityConversionRequest", typeof (RequestActivityConversionRequest));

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
		/// Wraps an existing Java object for the runtime instead of creating a new one.
		/// </summary>
		protected RequestActivityConversionRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe RequestActivityConversionRequest (global::Android.Content.Context p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object already backs this instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context reaches Java as a null reference; otherwise its JNI handle is
				// sent to the "(Landroid/content/Context;)V" constructor.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
			}
		}
	}
}
