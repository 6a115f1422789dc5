/*
 * Wraps the Java request SetMockModeRequest: it is built from an Android Context and carries one
 * boolean, MockMode. Reading or writing MockMode calls isMockMode or setMockMode on the Java
 * object over JNI, and the wrapper stores no managed copy of the flag. The n_ callbacks let Java
 * code reach a managed override of MockMode.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Mock {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.mock']/class[@name='SetMockModeRequest']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/mock/SetMockModeRequest", DoNotGenerateAcw=true)]
	public partial class SetMockModeRequest : global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common.LocationBaseRequest {
		/// <summary>
		/// Java class handle for this wrapper, looked up through _members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an already existing Java SetMockModeRequest without creating a new one.
		/// </summary>
		protected SetMockModeRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/mock/SetMockModeRequest", typeof (SetMockModeRequest));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.mock']/class[@name='SetMockModeRequest']/constructor[@name='SetMockModeRequest' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe SetMockModeRequest (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early if a Java object is already attached, so a second instance is not
			// created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// A null Context is passed to Java as a zero handle. SetHandle must come between
				// Start and Finish so the wrapper owns the new object before the Java constructor
				// runs.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate for the isMockMode callback, built on first request and cached.
		/// </summary>
		static Delegate cb_isMockMode;
#pragma warning disable 0169
		static Delegate GetIsMockModeHandler ()
		{
			if (cb_isMockMode == null)
				cb_isMockMode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsMockMode);
			return cb_isMockMode;
		}

		static bool n_IsMockMode (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up the wrapper without taking over the caller's reference and returns the flag
			// directly; a bool needs no reference handling.
			SetMockModeRequest __this = global::Java.Lang.Object.GetObject<SetMockModeRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.MockMode;
		}
#pragma warning restore 0169

		static Delegate cb_setMockMode_Z;
#pragma warning disable 0169
		static Delegate GetSetMockMode_ZHandler ()
		{
			if (cb_setMockMode_Z == null)
				cb_setMockMode_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetMockMode_Z);
			return cb_setMockMode_Z;
		}

		static void n_SetMockMode_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			SetMockModeRequest __this = global::Java.Lang.Object.GetObject<SetMockModeRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MockMode = p0;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.mock']/class[@name='SetMockModeRequest']/method[@name='isMockMode' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.mock']/class[@name='SetMockModeRequest']/method[@name='setMockMode' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public virtual unsafe bool MockMode {
			[Register ("isMockMode", "()Z", "GetIsMockModeHandler")]
			get {
				const string __id = "isMockMode.()Z";

				try {
					// A boolean result is a plain value, so there is no local reference to hand
					// over, unlike the object-returning getters.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
			[Register ("setMockMode", "(Z)V", "GetSetMockMode_ZHandler")]
			set {
				const string __id = "setMockMode.(Z)V";

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The bool is stored in the argument slot as a JNI boolean for the (Z)V
					// signature.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

	}
}
