/*
 * Wraps a Java object that carries a geofence event result, exposing its conversion value, the
 * geofences involved, a location, an error code and success and failure flags as managed
 * properties. A caller usually gets an instance from the static GetDataFromIntent, which passes an
 * Android Intent to the Java static method and wraps the returned reference. Each property getter
 * then calls the matching Java getter through the shared _members lookup table. Each getter also
 * has a cached delegate, a handler and an n_ callback, which let Java calls on a managed subclass
 * reach the managed override. The four string constants are key names registered against the Java
 * fields of the same names.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceData']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/location/GeofenceData", DoNotGenerateAcw=true)]
	public class GeofenceData : global::Java.Lang.Object {
		/// <summary>
		/// Holds the JNI class and member lookups for this Java class. Every instance and static
		/// call below goes through it, keyed by strings that join the Java name and signature, such
		/// as "getErrorCode.()I".
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/GeofenceData", typeof (GeofenceData));

		/// <summary>
		/// Raw JNI class handle, taken from the same peer type that _members resolves.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returning this class's static _members makes the Java.Lang.Object base use this class's
		/// lookup table rather than its own.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// The runtime compares this class handle with the instance's actual class when a call may
		/// need to reach a subclass, so it must match _members.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass, taken from the same _members so the two always
		/// describe one type.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this wrapper takes over that
		/// handle. There is no public constructor, so instances come from Java, for example through
		/// GetDataFromIntent.
		/// </summary>
		protected GeofenceData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceData']/field[@name='KEY_ERROR_CODE']"
		[Register ("KEY_ERROR_CODE")]
		public const string KeyErrorCode = "torrelio_error_code";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceData']/field[@name='KEY_GEOFENCE_LIST']"
		[Register ("KEY_GEOFENCE_LIST")]
		public const string KeyGeofenceList = "com.galvorio.torrelio.location.geofence.geofence_list";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceData']/field[@name='KEY_LOCATION']"
		[Register ("KEY_LOCATION")]
		public const string KeyLocation = "com.galvorio.torrelio.location.geofence.location";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceData']/field[@name='KEY_TRANSITION']"
		[Register ("KEY_TRANSITION")]
		public const string KeyTransition = "com.galvorio.torrelio.location.geofence.conversion";
		/// <summary>
		/// Null until GetGetConversionHandler first runs, then reused so only one delegate wrapper
		/// is ever created for this callback.
		/// </summary>
		static Delegate cb_getConversion;
#pragma warning disable 0169
		/// <summary>
		/// Found by name through the Register attribute on Conversion, so renaming it breaks the
		/// Java-to-managed link. Nothing in C# calls it directly, which is why warning 0169 is
		/// silenced around it.
		/// </summary>
		static Delegate GetGetConversionHandler ()
		{
			if (cb_getConversion == null)
				cb_getConversion = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetConversion);
			return cb_getConversion;
		}

		/// <summary>
		/// Entry point when Java calls getConversion on a managed subclass. DoNotTransfer is used
		/// because the JNI caller still owns native__this, and the property read may run a managed
		/// override.
		/// </summary>
		static int n_GetConversion (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.GeofenceData __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Conversion;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceData']/method[@name='getConversion' and count(parameter)=0]"
		[Register ("getConversion", "()I", "GetGetConversionHandler")]
		public virtual unsafe int Conversion {
			get {
				const string __id = "getConversion.()I";
				try {
					// A virtual call, so an override of getConversion in a Java subclass runs. The
					// method takes no arguments, so null is passed.
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_getConvertingGeofenceList;
#pragma warning disable 0169
		static Delegate GetGetConvertingGeofenceListHandler ()
		{
			if (cb_getConvertingGeofenceList == null)
				cb_getConvertingGeofenceList = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConvertingGeofenceList);
			return cb_getConvertingGeofenceList;
		}

		static IntPtr n_GetConvertingGeofenceList (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.GeofenceData __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed list into a local JNI reference for the Java caller, which owns
			// it once the callback returns.
			return global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.IGeofence>.ToLocalJniHandle (__this.ConvertingGeofenceList);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceData']/method[@name='getConvertingGeofenceList' and count(parameter)=0]"
		[Register ("getConvertingGeofenceList", "()Ljava/util/List;", "GetGetConvertingGeofenceListHandler")]
		public virtual unsafe global::System.Collections.Generic.IList<global::Com.Galvorio.Torrelio.Location.IGeofence> ConvertingGeofenceList {
			get {
				const string __id = "getConvertingGeofenceList.()Ljava/util/List;";
				try {
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef gives the local reference to the JavaList wrapper, so the
					// getter does not delete it here.
					return global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Location.IGeofence>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getConvertingLocation;
#pragma warning disable 0169
		static Delegate GetGetConvertingLocationHandler ()
		{
			if (cb_getConvertingLocation == null)
				cb_getConvertingLocation = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetConvertingLocation);
			return cb_getConvertingLocation;
		}

		static IntPtr n_GetConvertingLocation (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.GeofenceData __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Hands the managed Location back to Java as a local reference, as the JNI return
			// value requires.
			return JNIEnv.ToLocalJniHandle (__this.ConvertingLocation);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceData']/method[@name='getConvertingLocation' and count(parameter)=0]"
		[Register ("getConvertingLocation", "()Landroid/location/Location;", "GetGetConvertingLocationHandler")]
		public virtual unsafe global::Android.Locations.Location ConvertingLocation {
			get {
				const string __id = "getConvertingLocation.()Landroid/location/Location;";
				try {
					global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// GetObject may return an existing wrapper for the same Java object.
					// TransferLocalRef lets that wrapper dispose of the returned local reference.
					return global::Java.Lang.Object.GetObject<global::Android.Locations.Location> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		static Delegate cb_getErrorCode;
#pragma warning disable 0169
		static Delegate GetGetErrorCodeHandler ()
		{
			if (cb_getErrorCode == null)
				cb_getErrorCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetErrorCode);
			return cb_getErrorCode;
		}

		static int n_GetErrorCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.GeofenceData __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same callback pattern as n_GetConversion, here returning the error code.
			return __this.ErrorCode;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceData']/method[@name='getErrorCode' and count(parameter)=0]"
		[Register ("getErrorCode", "()I", "GetGetErrorCodeHandler")]
		public virtual unsafe int ErrorCode {
			get {
				const string __id = "getErrorCode.()I";
				try {
					// Returns the Java int unchanged. Compare it with the GeofenceErrorCodes
					// constants, for example 10201 for GeofenceNumberOverLimit.
					int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_isFailure;
#pragma warning disable 0169
		static Delegate GetIsFailureHandler ()
		{
			if (cb_isFailure == null)
				cb_isFailure = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFailure);
			return cb_isFailure;
		}

		static bool n_IsFailure (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.GeofenceData __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same callback pattern, routing Java's isFailure to the managed property.
			return __this.IsFailure;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceData']/method[@name='isFailure' and count(parameter)=0]"
		[Register ("isFailure", "()Z", "GetIsFailureHandler")]
		public virtual unsafe bool IsFailure {
			get {
				const string __id = "isFailure.()Z";
				try {
					// IsFailure and IsSuccess are separate Java calls. Nothing here derives one
					// from the other, so read the flag you actually need.
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		static Delegate cb_isSuccess;
#pragma warning disable 0169
		static Delegate GetIsSuccessHandler ()
		{
			if (cb_isSuccess == null)
				cb_isSuccess = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsSuccess);
			return cb_isSuccess;
		}

		static bool n_IsSuccess (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Location.GeofenceData __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same callback pattern for isSuccess.
			return __this.IsSuccess;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceData']/method[@name='isSuccess' and count(parameter)=0]"
		[Register ("isSuccess", "()Z", "GetIsSuccessHandler")]
		public virtual unsafe bool IsSuccess {
			get {
				const string __id = "isSuccess.()Z";
				try {
					bool __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceData']/method[@name='getDataFromIntent' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
		[Register ("getDataFromIntent", "(Landroid/content/Intent;)Lcom/galvorio/torrelio/location/GeofenceData;", "")]
		public static unsafe global::Com.Galvorio.Torrelio.Location.GeofenceData GetDataFromIntent (global::Android.Content.Intent p0)
		{
			// The key pairs the Java name with the full signature, because the static lookup in
			// _members resolves methods by both.
			const string __id = "getDataFromIntent.(Landroid/content/Intent;)Lcom/galvorio/torrelio/location/GeofenceData;";
			try {
				// stackalloc keeps the single argument on the stack for this call, so no heap
				// allocation is made.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null intent is sent as IntPtr.Zero, so Java receives null. How that is handled
				// is decided by the Java method, not here.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// A static invocation: no instance is involved, only the class resolved by
				// _members.
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned reference as GeofenceData and gives it ownership of the local
				// reference through TransferLocalRef.
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Location.GeofenceData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
