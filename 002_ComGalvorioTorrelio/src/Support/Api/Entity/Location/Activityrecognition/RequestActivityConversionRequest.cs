/*
 * Exposes the request's list of ActivityConversionInfo items as a managed IList read and written
 * through Java getActivityConversions and setActivityConversions. Calls go through _members from
 * the other part of this partial class, and the static n_ callbacks with their cached delegates
 * let Java reach a managed override of the property.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Activityrecognition {
	public partial class RequestActivityConversionRequest {
		static Delegate cb_getActivityConversions;
		static Delegate cb_setActivityConversions_Ljava_util_List_;

		static Delegate GetGetActivityConversionsHandler ()
		{
			if (cb_getActivityConversions == null)
				cb_getActivityConversions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetActivityConversions);
			return cb_getActivityConversions;
		}

		/// <summary>
		/// Called from Java; the managed list is turned into a local JNI reference, which Java
		/// receives as the return value.
		/// </summary>
		static IntPtr n_GetActivityConversions (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Activityrecognition.RequestActivityConversionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.ActivityConversionInfo>.ToLocalJniHandle (__this.ActivityConversions);
		}

		static Delegate GetSetActivityConversions_Ljava_util_List_Handler ()
		{
			if (cb_setActivityConversions_Ljava_util_List_ == null)
				cb_setActivityConversions_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetActivityConversions_Ljava_util_List_);
			return cb_setActivityConversions_Ljava_util_List_;
		}

		static void n_SetActivityConversions_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer leaves the Java references owned by the caller; the wrapped list is
			// then handed to the virtual setter.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Support.Api.Entity.Location.Activityrecognition.RequestActivityConversionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.ActivityConversionInfo>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ActivityConversions = p0;
		}

		public virtual unsafe global::System.Collections.Generic.IList<global::Com.Galvorio.Torrelio.Location.ActivityConversionInfo> ActivityConversions {
			[global::Android.Runtime.RegisterAttribute ("getActivityConversions", "()Ljava/util/List;", "GetGetActivityConversionsHandler")]
			get { return global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.ActivityConversionInfo>.FromJniHandle (_members.InstanceMethods.InvokeVirtualObjectMethod ("getActivityConversions.()Ljava/util/List;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
			[global::Android.Runtime.RegisterAttribute ("setActivityConversions", "(Ljava/util/List;)V", "GetSetActivityConversions_Ljava_util_List_Handler")]
			set {
				// ToLocalJniHandle produces a local reference that this setter owns; the finally
				// block deletes it even when the Java call throws, so repeated sets do not pile up
				// local references.
				IntPtr native_value = global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.ActivityConversionInfo>.ToLocalJniHandle (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					_members.InstanceMethods.InvokeVirtualVoidMethod ("setActivityConversions.(Ljava/util/List;)V", this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}
	}
}
