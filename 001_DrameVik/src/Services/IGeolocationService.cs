/*
 * Declares location tracking: start and stop calls, a one-time request, a distance query, a mode
 * switch defaulting to 0, and a MyLocation event that carries IWalkCoordinates.
 */
using System;

namespace DrameVik.Services
{
    public interface IGeolocationService
    {
        void GetMyLocation();
        double GetDistanceTravelled(double lat, double lon);
        void StopMyLocation();
        event EventHandler<IWalkCoordinates> MyLocation;
        void GetOneTimeLocation();
        void ChangeMode(int iMode = 0);
    }
}
