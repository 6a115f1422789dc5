/*
 * A settable latitude and longitude pair, delivered through IGeolocationService's MyLocation
 * event.
 */
namespace DrameVik.Services
{
    public interface IWalkCoordinates
    {
        double latitude { get; set; }
        double longitude { get; set; }
    }
}
