/*
 * Holds a bindable list of customer geolocations.
 */
using System.Collections.ObjectModel;
using DrameVik.Models;

namespace DrameVik.ViewModels
{
    public class GeoData
    {
        public ObservableCollection<CustomerGeolocation> Items { get; set; }
    }
}
