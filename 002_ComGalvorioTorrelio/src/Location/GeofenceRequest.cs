/*
 * Wraps a Java geofence request that holds a list of geofences, a coordinate type and an initial
 * conversion value, and that can be written to an Android Parcel. The nested Builder collects
 * these values through Java setter calls, each returning a Builder for chaining, and Build returns
 * the finished GeofenceRequest. The request's getters then read the values back from the Java
 * object. Unlike GeofenceData, both the request and the Builder have public no-argument
 * constructors that create a new Java object. The getters, DescribeContents and WriteToParcel each
 * have a cached delegate, a handler and an n_ callback, so Java calls can reach managed overrides.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/GeofenceRequest", DoNotGenerateAcw=true)]
	public class GeofenceRequest : global::Java.Lang.Object, global::Android.OS.IParcelable, global::Com.Galvorio.Torrelio.Core.Aidl.IMessageEntity {
		/// <summary>
		/// JNI lookup table for the outer class. The nested Builder keeps a separate table under
		/// its own "$Builder" class name.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/GeofenceRequest", typeof (GeofenceRequest));

		/// <summary>
		/// Raw JNI class handle from _members' peer type.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Makes the base class use this class's lookup table.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Class handle the runtime compares with the instance's class when deciding how to
		/// dispatch. It is kept equal to _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type paired with ThresholdClass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when wrapping an existing Java reference. transfer decides whether this wrapper
		/// owns the handle.
		/// </summary>
		protected GeofenceRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest']/constructor[@name='GeofenceRequest' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe GeofenceRequest () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already bound, for example when Java created the object and the
			// runtime is now building its managed peer, returning here avoids creating a second
			// Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// GetType() lets a managed subclass get its own Java peer class.
				// StartCreateInstance, SetHandle and FinishCreateInstance must run in this order,
				// so this wrapper holds the new reference before the Java constructor completes.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate, created on first request and then reused.
		/// </summary>
		static Delegate cb_getCoordinateType;
#pragma warning disable 0169
		/// <summary>
		/// Located by name through the Register attribute on CoordinateType. Renaming it breaks
		/// Java calls into a managed override.
		/// </summary>
		static Delegate GetGetCoordinateTypeHandler ()
		{
			if (cb_getCoordinateType == null)
				cb_getCoordinateType = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetCoordinateType);
			return cb_getCoordinateType;
		}

		static int n_GetCoordinateType (IntPtr jnienv, IntPtr native__this)
		{
			// The JNI caller keeps ownership of native__this, hence DoNotTransfer.
			global::Com.Galvorio.Torrelio.Location.GeofenceRequest __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CoordinateType;
		}
#pragma warning restore 0169

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest']/field[@name='COORDINATE_TYPE_GCJ_02']"
		[Register ("COORDINATE_TYPE_GCJ_02")]
		public const int CoordinateTypeGcj02 = 0;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest']/field[@name='COORDINATE_TYPE_WGS_84']"
		[Register ("COORDINATE_TYPE_WGS_84")]
		public const int CoordinateTypeWgs84 = 1;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest']/method[@name='getCoordinateType' and count(parameter)=0]"
		[Register ("getCoordinateType", "()I", "GetGetCoordinateTypeHandler")]
		public virtual unsafe int CoordinateType {
			// Returns the Java int as is. The named values are CoordinateTypeGcj02 = 0 and
			// CoordinateTypeWgs84 = 1, and this getter does not check the result against them.
			get {
				const string __id = "getCoordinateType.()I";
				try {
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getGeofences callback.
		/// </summary>
		static Delegate cb_getGeofences;
#pragma warning disable 0169
		static Delegate GetGetGeofencesHandler ()
		{
			if (cb_getGeofences == null)
				cb_getGeofences = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetGeofences);
			return cb_getGeofences;
		}

		static IntPtr n_GetGeofences (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.GeofenceRequest __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed list into a local Java list reference, which becomes the JNI
			// return value.
			return global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.IGeofence>.ToLocalJniHandle (__this.Geofences);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest']/method[@name='getGeofences' and count(parameter)=0]"
		[Register ("getGeofences", "()Ljava/util/List;", "GetGetGeofencesHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Com.Galvorio.Torrelio.Location.IGeofence> Geofences {
			// Each read makes a new JNI call and wraps the result, so keep the returned list
			// instead of reading the property repeatedly in a loop.
			get {
				const string __id = "getGeofences.()Ljava/util/List;";
				try {
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef gives the JavaList wrapper ownership of the returned local
					// reference.
					return global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.IGeofence>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the getInitConversions callback.
		/// </summary>
		static Delegate cb_getInitConversions;
#pragma warning disable 0169
		static Delegate GetGetInitConversionsHandler ()
		{
			if (cb_getInitConversions == null)
				cb_getInitConversions = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetInitConversions);
			return cb_getInitConversions;
		}

		static int n_GetInitConversions (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.GeofenceRequest __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// May run a managed override when Java calls getInitConversions.
			return __this.InitConversions;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest']/method[@name='getInitConversions' and count(parameter)=0]"
		[Register ("getInitConversions", "()I", "GetGetInitConversionsHandler")]
		public virtual unsafe int InitConversions {
			// The related constants are EnterInitConversion = 1, ExitInitConversion = 2 and
			// DwellInitConversion = 4. Each is a separate bit, so a combined value such as 1 | 4 =
			// 5 still shows which ones are set. The getter returns the int without decoding it.
			get {
				const string __id = "getInitConversions.()I";
				try {
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Cached delegate for the describeContents callback, which is part of the IParcelable
		/// contract.
		/// </summary>
		static Delegate cb_describeContents;
#pragma warning disable 0169
		static Delegate GetDescribeContentsHandler ()
		{
			if (cb_describeContents == null)
				cb_describeContents = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_DescribeContents);
			return cb_describeContents;
		}

		static int n_DescribeContents (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.GeofenceRequest __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Lets Java's describeContents reach an overriding managed DescribeContents.
			return __this.DescribeContents ();
		}
#pragma warning restore 0169

		[Register ("describeContents", "()I", "GetDescribeContentsHandler")]
		public virtual unsafe int DescribeContents ()
		{
			const string __id = "describeContents.()I";
			try {
				// A virtual call, so a Java subclass override of describeContents is honoured.
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for writeToParcel. The name carries the JNI parameter types, keeping the
		/// overload distinct.
		/// </summary>
		static Delegate cb_writeToParcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		static Delegate GetWriteToParcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_writeToParcel_Landroid_os_Parcel_I == null)
				cb_writeToParcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_WriteToParcel_Landroid_os_Parcel_I);
			return cb_writeToParcel_Landroid_os_Parcel_I;
		}

		static void n_WriteToParcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int native_p1)
		{
			global::Com.Galvorio.Torrelio.Location.GeofenceRequest __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Parcel without taking ownership, because it belongs to the Java caller for
			// the duration of the call.
			global::Android.OS.Parcel p0 = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The raw int is cast to the flags enum without any check, so unknown bits pass
			// through unchanged.
			global::Android.OS.ParcelableWriteFlags p1 = (global::Android.OS.ParcelableWriteFlags) native_p1;
			// Dispatches to WriteToParcel, which may be a managed override.
			__this.WriteToParcel (p0, p1);
		}
#pragma warning restore 0169

		[Register ("writeToParcel", "(Landroid/os/Parcel;I)V", "GetWriteToParcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe void WriteToParcel (global::Android.OS.Parcel p0, [global::Android.Runtime.GeneratedEnum] global::Android.OS.ParcelableWriteFlags p1)
		{
			const string __id = "writeToParcel.(Landroid/os/Parcel;I)V";
			try {
				// Room for two arguments: the parcel and the flags.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null parcel is sent as IntPtr.Zero. What happens then is decided on the Java
				// side.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Flags go back to Java as their plain int value, the reverse of the cast in
				// n_WriteToParcel_Landroid_os_Parcel_I.
				__args [1] = new JniArgumentValue ((int) p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest']/field[@name='CREATOR']"
		[Register ("CREATOR")]
		public static global::Android.OS.IParcelableCreator Creator {
			// Reads the Java static CREATOR field on every access rather than caching it. The
			// returned local reference is handed to the wrapper through TransferLocalRef.
			get {
				return global::Java.Lang.Object.GetObject<global::Android.OS.IParcelableCreator> (_members.StaticFields.GetObjectValue ("CREATOR.Landroid/os/Parcelable$Creator;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest']/field[@name='DWELL_INIT_CONVERSION']"
		[Register ("DWELL_INIT_CONVERSION")]
		public const int DwellInitConversion = 4;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest']/field[@name='ENTER_INIT_CONVERSION']"
		[Register ("ENTER_INIT_CONVERSION")]
		public const int EnterInitConversion = 1;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest']/field[@name='EXIT_INIT_CONVERSION']"
		[Register ("EXIT_INIT_CONVERSION")]
		public const int ExitInitConversion = 2;

		// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest.Builder']"
		[global::Android.Runtime.Register ("com/galvorio/torrelio/location/GeofenceRequest$Builder", DoNotGenerateAcw=true)]
		public sealed class Builder : global::Java.Lang.Object {
			/// <summary>
			/// The "$" in the JNI name marks Builder as a nested Java class. This table is separate
			/// from the outer GeofenceRequest's.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/GeofenceRequest$Builder", typeof (GeofenceRequest.Builder));

			/// <summary>
			/// Raw JNI class handle for the Builder class.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Makes the base class use Builder's own lookup table.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			/// <summary>
			/// Class handle for Builder's dispatch comparison, kept equal to its _members.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type paired with ThresholdClass.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so only this assembly wraps existing Builder references.
			/// </summary>
			internal Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest.Builder']/constructor[@name='GeofenceRequest.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when a handle is already bound, so only one Java Builder exists
				// per wrapper.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// The same three-step creation as the GeofenceRequest constructor, run in the
					// same order.
					var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
					SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/galvorio/torrelio/location/GeofenceRequest;", "")]
			public unsafe global::Com.Galvorio.Torrelio.Location.GeofenceRequest Build ()
			{
				const string __id = "build.()Lcom/galvorio/torrelio/location/GeofenceRequest;";
				try {
					// The Builder is sealed and has no managed overrides, so this call dispatches
					// straight through the Java object. Each call returns the Java result of build
					// on the values set so far.
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
					// Wraps the built request and gives it ownership of the returned local
					// reference.
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceRequest> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest.Builder']/method[@name='createGeofence' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.location.Geofence']]"
			[Register ("createGeofence", "(Lcom/galvorio/torrelio/location/Geofence;)Lcom/galvorio/torrelio/location/GeofenceRequest$Builder;", "")]
			public unsafe global::Com.Galvorio.Torrelio.Location.GeofenceRequest.Builder CreateGeofence (global::Com.Galvorio.Torrelio.Location.IGeofence p0)
			{
				const string __id = "createGeofence.(Lcom/galvorio/torrelio/location/Geofence;)Lcom/galvorio/torrelio/location/GeofenceRequest$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The interface is cast to Java.Lang.Object to get its handle, so the
					// IGeofence passed must be a Java-backed object, or the cast throws
					// InvalidCastException. Null is sent as IntPtr.Zero.
					__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
					// Passes the single geofence handle to Java's createGeofence.
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// Wraps whatever Builder Java returned. Continue chaining on that return
					// value.
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest.Builder']/method[@name='createGeofenceList' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;com.galvorio.torrelio.location.Geofence&gt;']]"
			[Register ("createGeofenceList", "(Ljava/util/List;)Lcom/galvorio/torrelio/location/GeofenceRequest$Builder;", "")]
			public unsafe global::Com.Galvorio.Torrelio.Location.GeofenceRequest.Builder CreateGeofenceList (global::System.Collections.Generic.IList<global::Com.Galvorio.Torrelio.Location.IGeofence> p0)
			{
				const string __id = "createGeofenceList.(Ljava/util/List;)Lcom/galvorio/torrelio/location/GeofenceRequest$Builder;";
				// The Java list is made before the try so the finally block always has a reference
				// to delete.
				IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.IGeofence>.ToLocalJniHandle (p0);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_p0);
					// Calls Java's createGeofenceList with the converted list.
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// Deletes the temporary list reference whether the call returned or threw, so
					// repeated calls do not build up local references.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest.Builder']/method[@name='setCoordinateType' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setCoordinateType", "(I)Lcom/galvorio/torrelio/location/GeofenceRequest$Builder;", "")]
			public unsafe global::Com.Galvorio.Torrelio.Location.GeofenceRequest.Builder SetCoordinateType (int p0)
			{
				// The key must match the Java setter's name and signature for the lookup to
				// succeed.
				const string __id = "setCoordinateType.(I)Lcom/galvorio/torrelio/location/GeofenceRequest$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Passed unchecked. For example, SetCoordinateType(CoordinateTypeWgs84) sends
					// 1 and SetCoordinateType(CoordinateTypeGcj02) sends 0.
					__args [0] = new JniArgumentValue (p0);
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// Returns the Builder wrapper for chaining.
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceRequest.Builder']/method[@name='setInitConversions' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setInitConversions", "(I)Lcom/galvorio/torrelio/location/GeofenceRequest$Builder;", "")]
			public unsafe global::Com.Galvorio.Torrelio.Location.GeofenceRequest.Builder SetInitConversions (int p0)
			{
				// Key for the Java setInitConversions setter, matched by name and signature.
				const string __id = "setInitConversions.(I)Lcom/galvorio/torrelio/location/GeofenceRequest$Builder;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Passed as is, so a combined value works. For example, EnterInitConversion |
					// DwellInitConversion sends 5.
					__args [0] = new JniArgumentValue (p0);
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
					// Returns the Builder wrapper, so setters can be chained before Build.
					return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceRequest.Builder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}
	}
}
