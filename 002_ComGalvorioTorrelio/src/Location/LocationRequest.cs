/*
 * Binds the Java LocationRequest class with only a no-argument constructor, which creates a new
 * Java object and attaches it to this wrapper. The protected handle constructor lets the runtime
 * wrap an existing Java instance, including as a managed subclass.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='LocationRequest']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/LocationRequest", DoNotGenerateAcw=true)]
	public partial class LocationRequest : global::Java.Lang.Object {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/LocationRequest", typeof (LocationRequest));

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

		protected LocationRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='LocationRequest']/constructor[@name='LocationRequest' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe LocationRequest () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";

			// Returns early when the runtime has already attached a Java object, so no second one
			// is created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Creation is split into steps so that the handle is attached before Java's
				// constructor finishes; "()V" selects the constructor with no arguments.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}
	}
}
