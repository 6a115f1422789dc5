using System.Threading.Tasks;
using Xamarin.Forms.GoogleMaps;

namespace DrameVik
{
    /// <summary>
    /// Returns the GoogleMaps Position type, not a Xamarin.Essentials Location.
    /// </summary>
    public interface ILocationHelper
    {
        /// <summary>
        /// Metodo para obtener la última ubicación conocida del dispositivo
        /// </summary>
        /// <returns></returns>
        Task<Position> GetLastLocation();
    }
}
