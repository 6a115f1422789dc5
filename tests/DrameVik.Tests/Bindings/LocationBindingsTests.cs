/*
 * Drives the location bindings through a static Device whose position, detected activity and
 * location switch the tests change, and checks what the client, the geofence request and the
 * activity service report back. Updates and Receiver record every callback and broadcast in
 * arrival order, so each test compares the exact sequence it caused. Device is shared by all
 * tests, so positions set by one test persist into the next, and the location switch is restored
 * in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Locations;
using Com.Galvorio.Torrelio.Location;
using StandIn;
using Xunit;

namespace DrameVik.Tests.Bindings
{
    // The 002 bindings called as an app calls them, on the stand-ins of Mono.Android and the location SDK (stubs/Mono.Android).
    public class LocationBindingsTests
    {
        /// <summary>
        /// Activity type values passed to Device.SetActivity and read back from the responses; the
        /// conversion test relies on the two differing, so that each SetActivity call is a real
        /// change of activity.
        /// </summary>
        const int Still = 103;
        const int Walking = 107;

        /// <summary>
        /// Keeps the latitude of each delivered LastLocation in arrival order, so a test can assert
        /// which moves were reported and which were not.
        /// </summary>
        class Updates : LocationCallback
        {
            public readonly List<double> Latitudes = new List<double>();

            public override void OnLocationResult(LocationResult result)
            {
                Latitudes.Add(result.LastLocation.Latitude);
            }
        }

        /// <summary>
        /// Keeps every intent delivered to it; tests count them or decode the single one.
        /// </summary>
        class Receiver : BroadcastReceiver
        {
            public readonly List<Intent> Intents = new List<Intent>();

            public override void OnReceive(Context context, Intent intent)
            {
                Intents.Add(intent);
            }
        }

        /// <summary>
        /// Has no members because only object identity matters: the geofence test compares the same
        /// instances it put into the request.
        /// </summary>
        class Fence : Java.Lang.Object, IGeofence
        {
        }

        /// <summary>
        /// The receiver is registered before the PendingIntent is built, and both use the same
        /// action string, which is what routes broadcasts sent through the PendingIntent to this
        /// receiver.
        /// </summary>
        static PendingIntent Listen(Activity activity, string action, Receiver receiver)
        {
            activity.RegisterReceiver(receiver, new IntentFilter(action));
            return PendingIntent.GetBroadcast(activity, 0, new Intent(action), PendingIntentFlags.UpdateCurrent);
        }

        [Fact]
        public void LastLocationAndUpdatesFollowTheDevice()
        {
            var client = new FusedLocationProviderClient(new Activity());
            Device.MoveTo(19.43, -99.13);
            Assert.Equal(19.43, ((Location) client.LastLocation.Result).Latitude);

            var updates = new Updates();
            // The expected list {19.43, 20.67} shows the current position is delivered at once on
            // request, then the move to 20.67, while the move to 25.68 after removal is not
            // delivered.
            Assert.True(client.RequestLocationUpdates(new LocationRequest(), updates, null).IsSuccessful);
            Device.MoveTo(20.67, -103.35);
            client.RemoveLocationUpdates(updates);
            Device.MoveTo(25.68, -100.31);

            Assert.Equal(new[] { 19.43, 20.67 }, updates.Latitudes);
        }

        [Fact]
        public void MockLocationIsTakenOnlyInMockMode()
        {
            var client = new FusedLocationProviderClient(new Activity());
            var mock = new Location("gps") { Latitude = 21.16, Longitude = -86.85 };
            // Fails while mock mode is off; the same call succeeds once SetMockMode(true) has been
            // made.
            Assert.False(client.SetMockLocation(mock).IsSuccessful);

            client.SetMockMode(true);
            Assert.True(client.SetMockLocation(mock).IsSuccessful);
            Assert.Equal(-86.85, ((Location) client.LastLocation.Result).Longitude);

            client.SetMockMode(false);
            // Compared with Device.Longitude rather than a constant, because the device position
            // is whatever earlier tests left it at.
            Assert.Equal(Device.Longitude, ((Location) client.LastLocation.Result).Longitude);
        }

        [Fact]
        public void GeofenceRequestGivesBackItsGeofences()
        {
            var first = new Fence();
            var second = new Fence();
            // The single geofence and the list are combined in call order, first then second, and
            // the conversion setting is carried into the built request.
            var request = new GeofenceRequest.Builder().CreateGeofence(first).CreateGeofenceList(new List<IGeofence> { second }).SetInitConversions(1).Build();

            Assert.Equal(new IGeofence[] { first, second }, request.Geofences);
            Assert.Equal(1, request.InitConversions);
        }

        [Fact]
        public void ActivityIdentificationIsSentUntilDeleted()
        {
            var activity = new Activity();
            var receiver = new Receiver();
            var pending = Listen(activity, "identificacion", receiver);
            var service = new ActivityIdentificationService(activity);
            service.CreateActivityIdentificationUpdates(5000, pending);
            Device.SetActivity(Still);
            // Only the Still change falls between create and delete, so exactly one intent
            // arrives, and it reports Still.
            service.DeleteActivityIdentificationUpdates(pending);
            Device.SetActivity(Walking);

            var response = ActivityIdentificationResponse.GetDataFromIntent(Assert.Single(receiver.Intents));
            Assert.Equal(Still, response.MostActivityIdentification.IdentificationActivity);
        }

        [Fact]
        public void ActivityConversionIsSentOnlyForTheRequestedConversion()
        {
            var activity = new Activity();
            var receiver = new Receiver();
            var pending = Listen(activity, "conversion", receiver);
            var enterWalking = new ActivityConversionInfo.Builder().SetActivityType(Walking).SetConversionType(ActivityConversionInfo.EnterActivityConversion).Build();
            var request = new ActivityConversionRequest(new List<ActivityConversionInfo> { enterWalking });
            Assert.Same(enterWalking, request.ActivityConversions.Single());

            var service = new ActivityIdentificationService(activity);
            // Four activity changes follow, but only the Still-to-Walking change made while
            // subscribed matches the requested enter-walking conversion, so one broadcast is
            // expected.
            service.CreateActivityConversionUpdates(request, pending);
            Device.SetActivity(Still);
            Device.SetActivity(Walking);
            service.DeleteActivityConversionUpdates(pending);
            Device.SetActivity(Still);
            Device.SetActivity(Walking);

            Assert.Single(receiver.Intents);
        }

        [Fact]
        public void LocationAvailabilityFollowsTheLocationSwitch()
        {
            var client = new FusedLocationProviderClient(new Activity());
            Device.LocationEnabled = false;
            try
            {
                Assert.False(((LocationAvailability) client.LocationAvailability.Result).IsLocationAvailable);
                // No last location is reported while the location switch is off.
                Assert.Null(client.LastLocation.Result);
            }
            finally
            {
                // Restored in finally so that a failed assertion does not leave location disabled
                // for later tests.
                Device.LocationEnabled = true;
            }
            Assert.True(((LocationAvailability) client.LocationAvailability.Result).IsLocationAvailable);
        }
    }
}
