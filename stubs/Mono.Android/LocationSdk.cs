// Stands in for the Java side of the location SDK (com/galvorio/torrelio) and of its task library (com/galvorio/hmf/tasks),
// with the members the bindings call, working on a stand-in device: its position, location switch and current activity.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;

namespace StandIn
{
    public static class Device
    {
        public static double Latitude { get; private set; } = 19.4326;
        public static double Longitude { get; private set; } = -99.1332;
        public static bool LocationEnabled { get; set; } = true;
        public static int Activity { get; private set; }

        // A new fix from the device's own position, sent to every location request.
        public static void MoveTo(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            LocationSdk.Deliver();
        }

        // The user's activity changes: identification requests hear it, and conversion requests whose enter or exit it matches.
        public static void SetActivity(int activity)
        {
            var previous = Activity;
            Activity = activity;
            LocationSdk.ActivityChanged(previous, activity);
        }
    }

    static class LocationSdk
    {
        const string L = "com/galvorio/torrelio/location/";
        const string E = "com/galvorio/torrelio/support/api/entity/location/";
        const string Task = "Lcom/galvorio/hmf/tasks/Task;";
        const string Context = "(Landroid/content/Context;)V";

        static readonly object sync = new object();
        static readonly List<(JavaObject Request, JavaObject Listener)> locationUpdates = new List<(JavaObject, JavaObject)>();
        static readonly Dictionary<JavaObject, long> identificationUpdates = new Dictionary<JavaObject, long>();
        static readonly Dictionary<JavaObject, JavaObject> conversionUpdates = new Dictionary<JavaObject, JavaObject>();
        static bool mockMode;
        static JavaObject mockLocation;

        internal static void Define()
        {
            JavaVM.Define("com/galvorio/hmf/tasks/Task", "java/lang/Object", "isSuccessful.()Z", "getResult.()Ljava/lang/Object;");

            var client = JavaVM.Define(L + "FusedLocationProviderClient", "java/lang/Object");
            client.Members["<init>.(Landroid/app/Activity;)V"] = client.Members["<init>." + Context] = (o, a) => o["context"] = a[0];
            client.Members["flushLocations.()" + Task] = (o, a) => Done(true, null);
            client.Members["getLastLocation.()" + Task] = (o, a) => Done(true, Position());
            client.Members["getLastLocationWithAddress.(L" + L + "LocationRequest;)" + Task] = (o, a) => Done(true, Position());
            client.Members["getLocationAvailability.()" + Task] = (o, a) => Done(true, JavaVM.Make(L + "LocationAvailability", "locationAvailable", Device.LocationEnabled));
            client.Members["requestLocationUpdates.(L" + L + "LocationRequest;Landroid/app/PendingIntent;)" + Task] = (o, a) => RequestUpdates(a[0], a[1]);
            client.Members["requestLocationUpdates.(L" + L + "LocationRequest;L" + L + "LocationCallback;Landroid/os/Looper;)" + Task] = (o, a) => RequestUpdates(a[0], a[1]);
            client.Members["removeLocationUpdates.(Landroid/app/PendingIntent;)" + Task] =
                client.Members["removeLocationUpdates.(L" + L + "LocationCallback;)" + Task] = (o, a) =>
                {
                    lock (sync)
                        locationUpdates.RemoveAll(u => u.Listener == a[0]);
                    return Done(true, null);
                };
            client.Members["setMockMode.(Z)" + Task] = (o, a) =>
            {
                mockMode = (bool) a[0];
                mockLocation = null;
                return Done(true, null);
            };
            client.Members["setMockLocation.(Landroid/location/Location;)" + Task] = (o, a) =>
            {
                if (!mockMode || a[0] == null)
                    return Done(false, null);
                mockLocation = (JavaObject) a[0];
                Deliver();
                return Done(true, null);
            };
            JavaVM.Define(L + "LocationRequest", "java/lang/Object");
            JavaVM.Define(L + "LocationCallback", "java/lang/Object").Members["onLocationResult.(L" + L + "LocationResult;)V"] = (o, a) => null;
            JavaVM.Define(L + "LocationResult", "java/lang/Object", "getLastLocation.()Landroid/location/Location;");
            JavaVM.Define(L + "LocationAvailability", "java/lang/Object", "isLocationAvailable.()Z");
            JavaVM.Define(L + "LocationSettingsRequest", "java/lang/Object");
            JavaVM.Define(L + "LocationSettingsResponse", "java/lang/Object");

            var service = JavaVM.Define(L + "ActivityIdentificationService", "java/lang/Object");
            service.Members["<init>.(Landroid/app/Activity;)V"] = service.Members["<init>." + Context] = (o, a) => o["context"] = a[0];
            service.Members["createActivityIdentificationUpdates.(JLandroid/app/PendingIntent;)" + Task] = (o, a) => Keep(() => identificationUpdates[(JavaObject) a[1]] = (long) a[0]);
            service.Members["deleteActivityIdentificationUpdates.(Landroid/app/PendingIntent;)" + Task] = (o, a) => Keep(() => identificationUpdates.Remove((JavaObject) a[0]));
            service.Members["createActivityConversionUpdates.(L" + L + "ActivityConversionRequest;Landroid/app/PendingIntent;)" + Task] = (o, a) => Keep(() => conversionUpdates[(JavaObject) a[1]] = (JavaObject) a[0]);
            service.Members["deleteActivityConversionUpdates.(Landroid/app/PendingIntent;)" + Task] = (o, a) => Keep(() => conversionUpdates.Remove((JavaObject) a[0]));

            var data = JavaVM.Define(L + "ActivityConversionData", "java/lang/Object", "getActivityType.()I", "getConversionType.()I", "getElapsedTimeFromReboot.()J");
            AndroidClasses.Parcelable(data);
            data.Members["<init>.(IIJ)V"] = (o, a) => Set(o, "activityType", a[0], "conversionType", a[1], "elapsedTimeFromReboot", a[2]);
            JavaVM.Define(L + "ActivityConversionResponse", "java/lang/Object");

            var info = JavaVM.Define(L + "ActivityConversionInfo", "java/lang/Object", "getActivityType.()I", "setActivityType.(I)V", "getConversionType.()I", "setConversionType.(I)V");
            AndroidClasses.Parcelable(info);
            info.Members["<init>.(II)V"] = (o, a) => Set(o, "activityType", a[0], "conversionType", a[1]);
            JavaVM.Define(L + "ActivityConversionInfo$Builder", "java/lang/Object",
                "setActivityType.(I)L" + L + "ActivityConversionInfo$Builder;", "setConversionType.(I)L" + L + "ActivityConversionInfo$Builder;")
                .Members["build.()L" + L + "ActivityConversionInfo;"] = (o, a) => JavaVM.New(L + "ActivityConversionInfo", "(II)V", o["activityType"] ?? 0, o["conversionType"] ?? 0);

            var conversions = JavaVM.Define(L + "ActivityConversionRequest", "java/lang/Object", "getActivityConversions.()Ljava/util/List;", "setActivityConversions.(Ljava/util/List;)V");
            AndroidClasses.Parcelable(conversions);
            var isEqualConversion = JavaVM.Make("java/util/Comparator");
            conversions.Members["IS_EQUAL_CONVERSION.Ljava/util/Comparator;"] = (o, a) => isEqualConversion;
            conversions.Members["<init>.(Ljava/util/List;)V"] = (o, a) => o["activityConversions"] = a[0];
            conversions.Members["setDataToIntent.(Landroid/content/Intent;)V"] = (o, a) => ((JavaObject) a[0])[L + "ActivityConversionRequest"] = o;

            JavaVM.Define(L + "ActivityIdentificationData", "java/lang/Object", "getIdentificationActivity.()I", "getPossibility.()I");
            var response = JavaVM.Define(L + "ActivityIdentificationResponse", "java/lang/Object", "getActivityIdentificationDatas.()Ljava/util/List;",
                "setActivityIdentificationDatas.(Ljava/util/List;)V", "getElapsedTimeFromReboot.()J", "setElapsedTimeFromReboot.(J)V", "getTime.()J", "setTime.(J)V");
            AndroidClasses.Parcelable(response);
            response.Members["<init>.(L" + L + "ActivityIdentificationData;JJ)V"] = (o, a) => Set(o, "activityIdentificationDatas", new List<object> { a[0] }, "time", a[1], "elapsedTimeFromReboot", a[2]);
            response.Members["<init>.(Ljava/util/List;JJ)V"] = (o, a) => Set(o, "activityIdentificationDatas", a[0], "time", a[1], "elapsedTimeFromReboot", a[2]);
            response.Members["containDataFromIntent.(Landroid/content/Intent;)Z"] = (o, a) => ((JavaObject) a[0])[L + "ActivityIdentificationResponse"] != null;
            response.Members["getDataFromIntent.(Landroid/content/Intent;)L" + L + "ActivityIdentificationResponse;"] = (o, a) => ((JavaObject) a[0])[L + "ActivityIdentificationResponse"];
            response.Members["getActivityPossibility.(I)I"] = (o, a) => (int?) Datas(o).FirstOrDefault(d => Equals(d["identificationActivity"], a[0]))?["possibility"] ?? 0;
            response.Members["getMostActivityIdentification.()L" + L + "ActivityIdentificationData;"] = (o, a) => Datas(o).OrderByDescending(d => (int) d["possibility"]).FirstOrDefault();

            var geofenceData = JavaVM.Define(L + "GeofenceData", "java/lang/Object", "getConversion.()I", "getConvertingGeofenceList.()Ljava/util/List;",
                "getConvertingLocation.()Landroid/location/Location;", "getErrorCode.()I");
            geofenceData.Members["getDataFromIntent.(Landroid/content/Intent;)L" + L + "GeofenceData;"] = (o, a) => ((JavaObject) a[0])[L + "GeofenceData"];
            geofenceData.Members["isSuccess.()Z"] = (o, a) => (int) (o["errorCode"] ?? 0) == 0;
            geofenceData.Members["isFailure.()Z"] = (o, a) => (int) (o["errorCode"] ?? 0) != 0;

            var errors = new Dictionary<int, string>
            {
                [10200] = "GEOFENCE_UNAVAILABLE", [10201] = "GEOFENCE_NUMBER_OVER_LIMIT", [10202] = "GEOFENCE_PENDINGINTENT_OVER_LIMIT",
                [10204] = "GEOFENCE_INSUFFICIENT_PERMISSION", [10205] = "GEOFENCE_REQUEST_TOO_OFTEN",
            };
            JavaVM.Define("com/galvorio/torrelio/common/api/CommonStatusCodes", "java/lang/Object");
            JavaVM.Define(L + "GeofenceErrorCodes", "com/galvorio/torrelio/common/api/CommonStatusCodes")
                .Members["getErrorMessage.(I)Ljava/lang/String;"] = (o, a) => errors.TryGetValue((int) a[0], out var name) ? name : "unknown status code: " + a[0];

            var geofences = JavaVM.Define(L + "GeofenceRequest", "java/lang/Object", "getCoordinateType.()I", "getGeofences.()Ljava/util/List;", "getInitConversions.()I");
            AndroidClasses.Parcelable(geofences);
            var builder = JavaVM.Define(L + "GeofenceRequest$Builder", "java/lang/Object",
                "setCoordinateType.(I)L" + L + "GeofenceRequest$Builder;", "setInitConversions.(I)L" + L + "GeofenceRequest$Builder;");
            builder.Members["<init>.()V"] = (o, a) => o["geofences"] = new List<object>();
            builder.Members["createGeofence.(L" + L + "Geofence;)L" + L + "GeofenceRequest$Builder;"] = (o, a) => { ((List<object>) o["geofences"]).Add(a[0]); return o; };
            builder.Members["createGeofenceList.(Ljava/util/List;)L" + L + "GeofenceRequest$Builder;"] = (o, a) => { ((List<object>) o["geofences"]).AddRange((List<object>) a[0]); return o; };
            builder.Members["build.()L" + L + "GeofenceRequest;"] = (o, a) => JavaVM.Make(L + "GeofenceRequest",
                "geofences", new List<object>((List<object>) o["geofences"]), "coordinateType", o["coordinateType"], "initConversions", o["initConversions"]);

            JavaVM.Define("com/galvorio/torrelio/support/api/client/Result", "java/lang/Object");
            JavaVM.Define(E + "common/LocationBaseRequest", "java/lang/Object").Members["<init>." + Context] = (o, a) => o["context"] = a[0];
            JavaVM.Define(E + "common/LocationBaseResponse", "java/lang/Object");
            JavaVM.Define(E + "common/LocationNaming", "java/lang/Object");
            JavaVM.Define(E + "common/LocationBaseResult", "com/galvorio/torrelio/support/api/client/Result",
                "getLocationBaseResponse.()L" + E + "common/LocationBaseResponse;", "setLocationBaseResponse.(L" + E + "common/LocationBaseResponse;)V");
            JavaVM.Define(E + "activityrecognition/RequestActivityConversionRequest", E + "common/LocationBaseRequest",
                "getActivityConversions.()Ljava/util/List;", "setActivityConversions.(Ljava/util/List;)V");
            JavaVM.Define(E + "activityrecognition/RequestActivityUpdatesRequest", "java/lang/Object", "getCallbackIntent.()Landroid/app/PendingIntent;",
                "setCallbackIntent.(Landroid/app/PendingIntent;)V", "getDetectionIntervalMillis.()J", "setDetectionIntervalMillis.(J)V");
            JavaVM.Define(E + "activityrecognition/RequestActivityUpdatesResponse", "java/lang/Object");
            JavaVM.Define(E + "checksettings/CheckLocationSettingsRequest", E + "common/LocationBaseRequest",
                "getLocationSettingsRequest.()L" + L + "LocationSettingsRequest;", "setLocationSettingsRequest.(L" + L + "LocationSettingsRequest;)V");
            JavaVM.Define(E + "checksettings/CheckLocationSettingsResponse", E + "common/LocationBaseResponse",
                "getLocationSettingsResponse.()L" + L + "LocationSettingsResponse;", "setLocationSettingsResponse.(L" + L + "LocationSettingsResponse;)V");
            JavaVM.Define(E + "checksettings/CheckLocationSettingsResult", "com/galvorio/torrelio/support/api/client/Result",
                "getCheckLocationSettingsResponse.()L" + E + "checksettings/CheckLocationSettingsResponse;",
                "setCheckLocationSettingsResponse.(L" + E + "checksettings/CheckLocationSettingsResponse;)V");
            JavaVM.Define(E + "locationavailability/GetLocationAvailabilityResponse", E + "common/LocationBaseResponse",
                "getLocationAvailability.()L" + L + "LocationAvailability;", "setLocationAvailability.(L" + L + "LocationAvailability;)V");
            JavaVM.Define(E + "mock/SetMockLocationRequest", E + "common/LocationBaseRequest", "getMockLocation.()Landroid/location/Location;", "setMockLocation.(Landroid/location/Location;)V");
            JavaVM.Define(E + "mock/SetMockModeRequest", E + "common/LocationBaseRequest", "isMockMode.()Z", "setMockMode.(Z)V");
            JavaVM.Define(E + "updates/RequestLocationUpdatesResponse", E + "common/LocationBaseResponse",
                "getLocationAvailability.()L" + L + "LocationAvailability;", "setLocationAvailability.(L" + L + "LocationAvailability;)V",
                "getLocationResult.()L" + L + "LocationResult;", "setLocationResult.(L" + L + "LocationResult;)V");
            JavaVM.Define(E + "updates/RequestLocationUpdatesResult", "com/galvorio/torrelio/support/api/client/Result",
                "getRequestLocationUpdatesResponse.()L" + E + "updates/RequestLocationUpdatesResponse;",
                "setRequestLocationUpdatesResponse.(L" + E + "updates/RequestLocationUpdatesResponse;)V");
        }

        static object Set(JavaObject o, params object[] fields)
        {
            for (var i = 0; i < fields.Length; i += 2)
                o[(string) fields[i]] = fields[i + 1];
            return null;
        }

        static JavaObject Done(bool successful, object result)
        {
            return JavaVM.Make("com/galvorio/hmf/tasks/Task", "successful", successful, "result", result);
        }

        static JavaObject Keep(Action change)
        {
            lock (sync)
                change();
            return Done(true, null);
        }

        static IEnumerable<JavaObject> Datas(JavaObject response)
        {
            return ((List<object>) response["activityIdentificationDatas"] ?? new List<object>()).Cast<JavaObject>();
        }

        // The device's position, or the mock location while mock mode has one; none while location is off.
        static JavaObject Position()
        {
            if (!Device.LocationEnabled)
                return null;
            var location = JavaVM.New("android/location/Location", "(Ljava/lang/String;)V", mockLocation == null ? "fused" : "mock");
            location["latitude"] = mockLocation?["latitude"] ?? Device.Latitude;
            location["longitude"] = mockLocation?["longitude"] ?? Device.Longitude;
            return location;
        }

        static JavaObject RequestUpdates(object request, object listener)
        {
            lock (sync)
                locationUpdates.Add(((JavaObject) request, (JavaObject) listener));
            Deliver((JavaObject) listener);
            return Done(true, null);
        }

        internal static void Deliver(JavaObject only = null)
        {
            var position = Position();
            if (position == null)
                return;
            List<JavaObject> listeners;
            lock (sync)
                listeners = locationUpdates.Select(u => u.Listener).Where(l => only == null || l == only).Distinct().ToList();
            foreach (var listener in listeners)
            {
                var result = JavaVM.Make(L + "LocationResult", "lastLocation", position);
                if (listener.Class.Name == "android/app/PendingIntent")
                    PendingIntent.Send(listener, L + "LocationResult", result);
                else
                    JavaVM.Call(listener, "onLocationResult.(L" + L + "LocationResult;)V", result);
            }
        }

        internal static void ActivityChanged(int previous, int activity)
        {
            var elapsed = Environment.TickCount64;
            List<JavaObject> identification;
            List<KeyValuePair<JavaObject, JavaObject>> conversion;
            lock (sync)
            {
                identification = identificationUpdates.Keys.ToList();
                conversion = conversionUpdates.ToList();
            }
            foreach (var pending in identification)
            {
                var data = JavaVM.Make(L + "ActivityIdentificationData", "identificationActivity", activity, "possibility", 100);
                PendingIntent.Send(pending, L + "ActivityIdentificationResponse", JavaVM.New(L + "ActivityIdentificationResponse",
                    "(L" + L + "ActivityIdentificationData;JJ)V", data, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), elapsed));
            }
            foreach (var request in conversion)
            {
                // ActivityConversionInfo: conversion type 0 enters an activity, 1 exits it.
                var events = ((List<object>) request.Value["activityConversions"] ?? new List<object>()).Cast<JavaObject>()
                    .Where(i => previous != activity && (Equals(i["conversionType"], 0) ? Equals(i["activityType"], activity) : Equals(i["activityType"], previous)))
                    .Select(i => (object) JavaVM.New(L + "ActivityConversionData", "(IIJ)V", i["activityType"], i["conversionType"], elapsed))
                    .ToList();
                if (events.Count > 0)
                    PendingIntent.Send(request.Key, L + "ActivityConversionResponse", JavaVM.Make(L + "ActivityConversionResponse", "activityConversionDatas", events));
            }
        }
    }
}
