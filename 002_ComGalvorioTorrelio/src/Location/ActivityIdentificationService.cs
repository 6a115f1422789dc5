/*
 * Lets C# code create a Java object and call four of its methods through JNI, using one shared
 * peer-member table, `_members`, for every lookup. Each public method follows the same path. It
 * packs its arguments into a stack-allocated JniArgumentValue array, calls the Java method by name
 * and signature, and wraps the returned local reference as a Task peer. Each method also has a
 * cached delegate, a getter that fills the cache, and a static `n_` callback. Together these let
 * Java calls reach an override in a managed subclass. The Register attribute on each method names
 * its getter.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Com.Galvorio.Hmf.Tasks;
using Java.Interop;
using System;

namespace Com.Galvorio.Torrelio.Location
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationService']"
    [global::Android.Runtime.Register("com/galvorio/torrelio/location/ActivityIdentificationService", DoNotGenerateAcw = true)]
    public class ActivityIdentificationService : global::Java.Lang.Object
    {
        /// <summary>
        /// Raw JNI class handle read from the shared peer members; valid once `_members` has been
        /// initialized.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the shared member table to the base Java.Lang.Object machinery, so its lookups
        /// resolve against this Java class.
        /// </summary>
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType together let the runtime tell an instance of exactly
        /// this type from a managed subclass, and that choice decides how virtual calls are
        /// dispatched.
        /// </summary>
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Used by the runtime to wrap a Java object that already exists; `transfer` says whether
        /// this peer takes ownership of `javaReference`.
        /// </summary>
        protected ActivityIdentificationService(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Ties the Java class path to this managed type; every constructor, invoker and threshold
        /// property above reads this single static instance.
        /// </summary>
        internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/galvorio/torrelio/location/ActivityIdentificationService", typeof (ActivityIdentificationService));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationService']/constructor[@name='ActivityIdentificationService' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
        [global::Android.Runtime.Register (".ctor", "(Landroid/app/Activity;)V", "")]
        public unsafe ActivityIdentificationService (global::Android.App.Activity p0)  : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means a Java object is already attached to this peer,
            // so no second one is created.
            if (Handle != IntPtr.Zero)
                return;

            try {
                // One slot for the single argument; a null activity is passed as a null JNI
                // reference (IntPtr.Zero) instead of failing here.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Passing this.GetType() rather than the declared type lets a managed subclass's
                // own Java type be chosen when the object is allocated.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/app/Activity;)V", this.GetType (), __args);
                // The peer takes over the returned local reference. This must happen before
                // FinishCreateInstance, which runs the constructor against this handle.
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                // Completes construction with the same signature and argument array used to start
                // it.
                _members.InstanceMethods.FinishCreateInstance ("(Landroid/app/Activity;)V", this, __args);
            } finally {
            }
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationService']/constructor[@name='ActivityIdentificationService' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
        public unsafe ActivityIdentificationService (global::Android.Content.Context p0)  : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Same guard as the Activity overload: an already-attached handle skips creation.
            if (Handle != IntPtr.Zero)
                return;

            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                // Null context handling matches the Activity overload.
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Only the signature string differs from the Activity overload, and it selects
                // which Java constructor runs.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", this.GetType (), __args);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
            } finally {
            }
        }

        /// <summary>
        /// Cached callback delegate; it stays null until first requested and is then reused for
        /// every later request.
        /// </summary>
        static Delegate cb_createActivityConversionUpdates_Lcom_galvorio_torrelio_location_ActivityConversionRequest_Landroid_app_PendingIntent_;
#pragma warning disable 0169
        /// <summary>
        /// Named in the Register attribute on CreateActivityConversionUpdates, so the runtime calls
        /// it when wiring Java calls to a managed subclass.
        /// </summary>
        static Delegate GetCreateActivityConversionUpdates_Lcom_galvorio_torrelio_location_ActivityConversionRequest_Landroid_app_PendingIntent_Handler ()
        {
            if (cb_createActivityConversionUpdates_Lcom_galvorio_torrelio_location_ActivityConversionRequest_Landroid_app_PendingIntent_ == null)
                cb_createActivityConversionUpdates_Lcom_galvorio_torrelio_location_ActivityConversionRequest_Landroid_app_PendingIntent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_CreateActivityConversionUpdates_Lcom_galvorio_torrelio_location_ActivityConversionRequest_Landroid_app_PendingIntent_);
            return cb_createActivityConversionUpdates_Lcom_galvorio_torrelio_location_ActivityConversionRequest_Landroid_app_PendingIntent_;
        }

        /// <summary>
        /// Called from Java with raw handles. It wraps `this` and both arguments with DoNotTransfer
        /// because the Java caller still owns those references. It then returns the result as a new
        /// local reference for Java.
        /// </summary>
        static IntPtr n_CreateActivityConversionUpdates_Lcom_galvorio_torrelio_location_ActivityConversionRequest_Landroid_app_PendingIntent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            ActivityIdentificationService __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Location.ActivityIdentificationService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Com.Galvorio.Torrelio.Location.ActivityConversionRequest p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.ActivityConversionRequest> (native_p0, JniHandleOwnership.DoNotTransfer);
            global::Android.App.PendingIntent p1 = global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (native_p1, JniHandleOwnership.DoNotTransfer);
            // This virtual call reaches a subclass override when one exists.
            global::Com.Galvorio.Hmf.Tasks.Task __ret = __this.CreateActivityConversionUpdates (p0, p1);
            return JNIEnv.ToLocalJniHandle (__ret);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationService']/method[@name='createActivityConversionUpdates' and count(parameter)=2 and parameter[1][@type='com.galvorio.torrelio.location.ActivityConversionRequest'] and parameter[2][@type='android.app.PendingIntent']]"
        [global::Android.Runtime.Register ("createActivityConversionUpdates", "(Lcom/galvorio/torrelio/location/ActivityConversionRequest;Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", "GetCreateActivityConversionUpdates_Lcom_galvorio_torrelio_location_ActivityConversionRequest_Landroid_app_PendingIntent_Handler")]
        public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task CreateActivityConversionUpdates (global::Com.Galvorio.Torrelio.Location.ActivityConversionRequest p0, global::Android.App.PendingIntent p1)
        {
            try {
                // Slots follow the JNI signature order, request first and pending intent second; a
                // null argument becomes IntPtr.Zero.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // The lookup key is "name.signature". When the instance is a managed subclass, the
                // call goes to this class's Java implementation, so an override that calls the
                // base method does not re-enter itself.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createActivityConversionUpdates.(Lcom/galvorio/torrelio/location/ActivityConversionRequest;Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", this, __args);
                // TransferLocalRef makes the wrapper own the returned local reference; a null Java
                // result gives a null Task.
                return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// Cache for the identification-updates callback delegate, filled lazily by the getter
        /// below.
        /// </summary>
        static Delegate cb_createActivityIdentificationUpdates_JLandroid_app_PendingIntent_;
#pragma warning disable 0169
        static Delegate GetCreateActivityIdentificationUpdates_JLandroid_app_PendingIntent_Handler ()
        {
            // Same lazy fill as the conversion-updates getter; the Func signature carries a long
            // in the third position to match the primitive parameter.
            if (cb_createActivityIdentificationUpdates_JLandroid_app_PendingIntent_ == null)
                cb_createActivityIdentificationUpdates_JLandroid_app_PendingIntent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, IntPtr, IntPtr>) n_CreateActivityIdentificationUpdates_JLandroid_app_PendingIntent_);
            return cb_createActivityIdentificationUpdates_JLandroid_app_PendingIntent_;
        }

        /// <summary>
        /// The long parameter arrives as a plain value and needs no conversion; only `this` and the
        /// PendingIntent are wrapped from handles.
        /// </summary>
        static IntPtr n_CreateActivityIdentificationUpdates_JLandroid_app_PendingIntent_ (IntPtr jnienv, IntPtr native__this, long p0, IntPtr native_p1)
        {
            ActivityIdentificationService __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Location.ActivityIdentificationService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.App.PendingIntent p1 = global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (native_p1, JniHandleOwnership.DoNotTransfer);
            // Virtual dispatch, so an overriding subclass handles calls that come from Java.
            global::Com.Galvorio.Hmf.Tasks.Task __ret = __this.CreateActivityIdentificationUpdates (p0, p1);
            return JNIEnv.ToLocalJniHandle (__ret);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationService']/method[@name='createActivityIdentificationUpdates' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='android.app.PendingIntent']]"
        [global::Android.Runtime.Register ("createActivityIdentificationUpdates", "(JLandroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", "GetCreateActivityIdentificationUpdates_JLandroid_app_PendingIntent_Handler")]
        public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task CreateActivityIdentificationUpdates (long p0, global::Android.App.PendingIntent p1)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // The primitive is passed by value, matching the `J` in the signature; no handle
                // is involved.
                __args [0] = new JniArgumentValue (p0);
                // A null pending intent becomes a null JNI reference.
                __args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
                // Same name-plus-signature lookup and subclass-aware dispatch as
                // CreateActivityConversionUpdates.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createActivityIdentificationUpdates.(JLandroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", this, __args);
                // Wraps and owns the returned Task reference; a null result gives null.
                return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// Cache for the delete-conversion callback; the Func below has one IntPtr fewer because
        /// this method takes a single argument.
        /// </summary>
        static Delegate cb_deleteActivityConversionUpdates_Landroid_app_PendingIntent_;
#pragma warning disable 0169
        static Delegate GetDeleteActivityConversionUpdates_Landroid_app_PendingIntent_Handler ()
        {
            // Fills the cache on first request only; later requests return the same delegate.
            if (cb_deleteActivityConversionUpdates_Landroid_app_PendingIntent_ == null)
                cb_deleteActivityConversionUpdates_Landroid_app_PendingIntent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_DeleteActivityConversionUpdates_Landroid_app_PendingIntent_);
            return cb_deleteActivityConversionUpdates_Landroid_app_PendingIntent_;
        }

        /// <summary>
        /// Wraps the pending intent without taking ownership, calls the virtual method, and returns
        /// a fresh local reference.
        /// </summary>
        static IntPtr n_DeleteActivityConversionUpdates_Landroid_app_PendingIntent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            ActivityIdentificationService __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Location.ActivityIdentificationService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.App.PendingIntent p0 = global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Galvorio.Hmf.Tasks.Task __ret = __this.DeleteActivityConversionUpdates (p0);
            return JNIEnv.ToLocalJniHandle (__ret);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationService']/method[@name='deleteActivityConversionUpdates' and count(parameter)=1 and parameter[1][@type='android.app.PendingIntent']]"
        [global::Android.Runtime.Register ("deleteActivityConversionUpdates", "(Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", "GetDeleteActivityConversionUpdates_Landroid_app_PendingIntent_Handler")]
        public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task DeleteActivityConversionUpdates (global::Android.App.PendingIntent p0)
        {
            // Single-argument form of the same pattern as the create methods.
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // The key's signature must match the one in the Register attribute exactly, or the
                // Java method lookup fails.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("deleteActivityConversionUpdates.(Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", this, __args);
                // Ownership of the returned reference passes to the wrapper, as in the other
                // methods.
                return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// Cache for the delete-identification callback; it is filled once and then reused.
        /// </summary>
        static Delegate cb_deleteActivityIdentificationUpdates_Landroid_app_PendingIntent_;
#pragma warning disable 0169
        static Delegate GetDeleteActivityIdentificationUpdates_Landroid_app_PendingIntent_Handler ()
        {
            // Lazily creates the delegate around the `n_` callback below.
            if (cb_deleteActivityIdentificationUpdates_Landroid_app_PendingIntent_ == null)
                cb_deleteActivityIdentificationUpdates_Landroid_app_PendingIntent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_DeleteActivityIdentificationUpdates_Landroid_app_PendingIntent_);
            return cb_deleteActivityIdentificationUpdates_Landroid_app_PendingIntent_;
        }

        /// <summary>
        /// Converts the raw handles to peers with DoNotTransfer, calls the virtual method, and
        /// hands Java a new local reference to the result.
        /// </summary>
        static IntPtr n_DeleteActivityIdentificationUpdates_Landroid_app_PendingIntent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            ActivityIdentificationService __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Location.ActivityIdentificationService> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            global::Android.App.PendingIntent p0 = global::Java.Lang.Object.GetObject<global::Android.App.PendingIntent> (native_p0, JniHandleOwnership.DoNotTransfer);
            global::Com.Galvorio.Hmf.Tasks.Task __ret = __this.DeleteActivityIdentificationUpdates (p0);
            return JNIEnv.ToLocalJniHandle (__ret);
        }
#pragma warning restore 0169

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='ActivityIdentificationService']/method[@name='deleteActivityIdentificationUpdates' and count(parameter)=1 and parameter[1][@type='android.app.PendingIntent']]"
        [global::Android.Runtime.Register ("deleteActivityIdentificationUpdates", "(Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", "GetDeleteActivityIdentificationUpdates_Landroid_app_PendingIntent_Handler")]
        public virtual unsafe global::Com.Galvorio.Hmf.Tasks.Task DeleteActivityIdentificationUpdates (global::Android.App.PendingIntent p0)
        {
            // Same steps as DeleteActivityConversionUpdates, but it targets the
            // identification-updates Java method.
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                // Invoked by name and signature through the shared member table, with the same
                // subclass-aware dispatch.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("deleteActivityIdentificationUpdates.(Landroid/app/PendingIntent;)Lcom/galvorio/hmf/tasks/Task;", this, __args);
                // The wrapper owns the returned local reference; a null Java result gives a null
                // Task.
                return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Hmf.Tasks.Task> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

    }
}
