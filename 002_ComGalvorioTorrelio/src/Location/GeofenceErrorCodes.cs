/*
 * Exposes geofence error codes in the range 10200 to 10205 as int constants, plus a static
 * GetErrorMessage that asks the Java class for the text matching a code. The class extends
 * CommonStatusCodes, so the inherited members of that class are reachable through it as well. It
 * is sealed and has only an internal constructor, so managed code can wrap existing Java objects
 * but cannot create or subclass them.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Location
{
	[global::Android.Runtime.RegisterAttribute ("com/galvorio/torrelio/location/GeofenceErrorCodes", DoNotGenerateAcw = true)]
	public sealed class GeofenceErrorCodes : global::Com.Galvorio.Torrelio.Common.Api.CommonStatusCodes {
		/// <summary>
		/// JNI lookup table for this class. GetErrorMessage resolves its static method through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/location/GeofenceErrorCodes", typeof (GeofenceErrorCodes));

		/// <summary>
		/// Raw JNI class handle from the same peer type as _members.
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
		/// Class handle the runtime compares against. It is kept equal to _members' peer type.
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
		/// Internal, so only this assembly can wrap a Java reference as this type.
		/// </summary>
		internal GeofenceErrorCodes (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceErrorCodes']/field[@name='GEOFENCE_INSUFFICIENT_PERMISSION']"
		[Register ("GEOFENCE_INSUFFICIENT_PERMISSION")]
		public const int GeofenceInsufficientPermission = 10204;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceErrorCodes']/field[@name='GEOFENCE_NUMBER_OVER_LIMIT']"
		[Register ("GEOFENCE_NUMBER_OVER_LIMIT")]
		public const int GeofenceNumberOverLimit = 10201;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceErrorCodes']/field[@name='GEOFENCE_PENDINGINTENT_OVER_LIMIT']"
		[Register ("GEOFENCE_PENDINGINTENT_OVER_LIMIT")]
		public const int GeofencePendingintentOverLimit = 10202;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceErrorCodes']/field[@name='GEOFENCE_REQUEST_TOO_OFTEN']"
		[Register ("GEOFENCE_REQUEST_TOO_OFTEN")]
		public const int GeofenceRequestTooOften = 10205;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceErrorCodes']/field[@name='GEOFENCE_UNAVAILABLE']"
		[Register ("GEOFENCE_UNAVAILABLE")]
		public const int GeofenceUnavailable = 10200;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.location']/class[@name='GeofenceErrorCodes']/method[@name='getErrorMessage' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getErrorMessage", "(I)Ljava/lang/String;", "")]
		public static unsafe string GetErrorMessage (int p0)
		{
			// The key must match the Java static method's name and signature exactly, or the
			// lookup fails.
			const string __id = "getErrorMessage.(I)Ljava/lang/String;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The int is passed unchanged. For example,
				// GetErrorMessage(GeofenceNumberOverLimit) sends 10201.
				__args [0] = new JniArgumentValue (p0);
				// A static call with no instance, returning a java.lang.String reference.
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Converts the Java string into a managed string; TransferLocalRef releases the
				// local reference afterwards.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
