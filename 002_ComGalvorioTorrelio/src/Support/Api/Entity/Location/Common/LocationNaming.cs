/*
 * Holds the operation-name strings used by the location API, one constant per operation. All 18
 * values share the prefix "location." followed by the operation, for example CheckLocationSettings
 * is "location.checkLocationSettings". Each Register attribute ties a constant to the Java static
 * field of the same name in upper snake case. The values are compile-time C# constants, so reading
 * one never calls into Java, and callers embed a copy of the string when they compile; changing a
 * value here has no effect on callers until they are rebuilt. The class also has the usual peer
 * plumbing and a parameterless constructor, although every constant can be used without creating
 * an instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Support.Api.Entity.Location.Common
{
	[global::Android.Runtime.Register ("com/galvorio/torrelio/support/api/entity/location/common/LocationNaming", DoNotGenerateAcw=true)]
	public partial class LocationNaming : global::Java.Lang.Object
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='ADD_GEOFENCES']"
		[Register ("ADD_GEOFENCES")]
		public  const string AddGeofences = (string) "location.addGeofences";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='CHECK_LOCATION_SETTINGS']"
		[Register ("CHECK_LOCATION_SETTINGS")]
		public  const string CheckLocationSettings = (string) "location.checkLocationSettings";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='FLUSH_LOCATIONS']"
		[Register ("FLUSH_LOCATIONS")]
		public  const string FlushLocations = (string) "location.flushLocations";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='GET_LAST_LOCATION']"
		[Register ("GET_LAST_LOCATION")]
		public  const string GetLastLocation = (string) "location.getLastLocation";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='GET_LOCATION_AVAILABILITY']"
		[Register ("GET_LOCATION_AVAILABILITY")]
		public  const string GetLocationAvailability = (string) "location.getLocationAvailability";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REMOVE_ACTIVITY_CONVERSION_UPDATES']"
		[Register ("REMOVE_ACTIVITY_CONVERSION_UPDATES")]
		public  const string RemoveActivityConversionUpdates = (string) "location.removeActivityConversionUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REMOVE_ACTIVITY_IDENTIFICATION_UPDATES']"
		[Register ("REMOVE_ACTIVITY_IDENTIFICATION_UPDATES")]
		public  const string RemoveActivityIdentificationUpdates = (string) "location.removeActivityIdentificationUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REMOVE_ACTIVITY_TRANSITION_UPDATES']"
		[Register ("REMOVE_ACTIVITY_TRANSITION_UPDATES")]
		public  const string RemoveActivityTransitionUpdates = (string) "location.removeActivityTransitionUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REMOVE_ACTIVITY_UPDATES']"
		[Register ("REMOVE_ACTIVITY_UPDATES")]
		public  const string RemoveActivityUpdates = (string) "location.removeActivityUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REMOVE_GEOFENCES']"
		[Register ("REMOVE_GEOFENCES")]
		public  const string RemoveGeofences = (string) "location.removeGeofences";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REMOVE_LOCATION_UPDATES']"
		[Register ("REMOVE_LOCATION_UPDATES")]
		public  const string RemoveLocationUpdates = (string) "location.removeLocationUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REQUEST_ACTIVITY_CONVERSION_UPDATES']"
		[Register ("REQUEST_ACTIVITY_CONVERSION_UPDATES")]
		public  const string RequestActivityConversionUpdates = (string) "location.requestActivityConversionUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REQUEST_ACTIVITY_IDENTIFICATION_UPDATES']"
		[Register ("REQUEST_ACTIVITY_IDENTIFICATION_UPDATES")]
		public  const string RequestActivityIdentificationUpdates = (string) "location.requestActivityIdentificationUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REQUEST_ACTIVITY_TRANSITION_UPDATES']"
		[Register ("REQUEST_ACTIVITY_TRANSITION_UPDATES")]
		public  const string RequestActivityTransitionUpdates = (string) "location.requestActivityTransitionUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REQUEST_ACTIVITY_UPDATES']"
		[Register ("REQUEST_ACTIVITY_UPDATES")]
		public  const string RequestActivityUpdates = (string) "location.requestActivityUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='REQUEST_LOCATION_UPDATES']"
		[Register ("REQUEST_LOCATION_UPDATES")]
		public  const string RequestLocationUpdates = (string) "location.requestLocationUpdates";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='SET_MOCK_LOCATION']"
		[Register ("SET_MOCK_LOCATION")]
		public  const string SetMockLocation = (string) "location.setMockLocation";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/field[@name='SET_MOCK_MODE']"
		[Register ("SET_MOCK_MODE")]
		public  const string SetMockMode = (string) "location.setMockMode";

		/// <summary>
		/// JNI handle of the LocationNaming Java class, looked up through _members; it shadows the
		/// class_ref of Java.Lang.Object.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives inherited helpers this class's member table; the only Java member reached through
		/// it here is the constructor.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The runtime compares this class handle and ThresholdType below with an instance's real
		/// type when it dispatches calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java LocationNaming object; transfer sets who
		/// releases javaReference.
		/// </summary>
		protected LocationNaming (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.support.api.entity.location.common']/class[@name='LocationNaming']/constructor[@name='LocationNaming' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe LocationNaming () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the runtime attached this peer to a Java object
			// it created, so construction ends here.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Creates the Java object in two steps; the managed runtime type is passed so a
			// subclass maps to its own Java class.
			try {
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				// The handle is stored between the two steps, so the Java constructor's callbacks
				// can resolve to this peer; the wrapper takes over the local reference.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the no-argument Java constructor, after which the wrapper is fully usable.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		/// <summary>
		/// Member table for this class, keyed by its JNI class name; the constructor and class_ref
		/// depend on it, and the constants above do not.
		/// </summary>
		internal static  readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/support/api/entity/location/common/LocationNaming", typeof (LocationNaming));
	}
}
