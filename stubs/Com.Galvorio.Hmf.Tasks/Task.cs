// Stands in for the binding of com/galvorio/hmf/tasks/Task: the outcome of a call to the location SDK, complete when returned.
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Hmf.Tasks {

	[global::Android.Runtime.Register ("com/galvorio/hmf/tasks/Task", DoNotGenerateAcw=true)]
	public partial class Task : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/hmf/tasks/Task", typeof (Task));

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

		protected Task (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public virtual unsafe bool IsSuccessful {
			[Register ("isSuccessful", "()Z", "")]
			get {
				const string __id = "isSuccessful.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		public virtual unsafe global::Java.Lang.Object Result {
			[Register ("getResult", "()Ljava/lang/Object;", "")]
			get {
				const string __id = "getResult.()Ljava/lang/Object;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
	}
}
