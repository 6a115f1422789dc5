/*
 * Wraps a Java response entity that implements IMessageEntity and exposes nothing beyond its
 * constructors. The public constructor creates the Java object through the "()V" constructor found
 * via _members and gives the new reference to this peer; the protected one wraps a Java object
 * that already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Activityrecognition {
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/activityrecognition/RequestActivityUpdatesResponse", DoNotGenerateAcw=true)]
	public class RequestActivityUpdatesResponse : global::Java.Lang.Object, global::Com.Galvorio.Torrelio.Core.Aidl.IMessageEntity {
		/// <summary>
		/// Resolved once per type and shared; it is the only route to the Java class and its
		/// constructor.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/activityrecognition/RequestActivityUpdatesResponse", typeof (RequestActivityUpdatesResponse));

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

		protected RequestActivityUpdatesResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[Register (".ctor", "()V", "")]
		public unsafe RequestActivityUpdatesResponse ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means a Java object already exists for this instance, so creating
			// another is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
