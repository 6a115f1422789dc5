/*
 * Holds one customer address for editing: free-text lines, catalog ids with their descriptions,
 * and flags that track whether it is new, edited or deleted. Each instance gets a random
 * InternalId at construction, and it stays fixed because its setter is private. Only EsPrincipal,
 * AddressDescription and AddressTypeDescription raise PropertyChanged, and only when the value
 * really changes; every other property changes silently.
 */
using System;
using System.ComponentModel;

namespace DrameVik.Models
{
    public class CustomerAddressModel : INotifyPropertyChanged
    {

        public CustomerAddressModel
            ()
        {
            // A fresh GUID string per instance gives an identity before the address has an
            // Address_id, so two unsaved addresses can still be told apart.
            InternalId = Guid.NewGuid().ToString ();
        }

        public string InternalId { get; private set; }

        public string TipoDescripcion { get; set; }

        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }
        public string Colonia { get; set; }

        public string FullDescripcion
        {
            get
            {
                // Joins four parts with single spaces, and null parts become empty, so Line1 "Av
                // 5" with the rest null gives "Av 5" followed by three spaces.
                return Line1 + " " + Line2 + " " + Line3 + " " + Colonia;
            }
        }

        public string Reference { get; set; }

        public string country_id { get; set; }
       
        public string state_id { get; set; }
        public string city_id { get; set; }
        public string municipality_id { get; set; }
        public string zone_id { get; set; }
        public string cp_id { get; set; }
        public string brick_id { get; set; }
        public string external_id_1 { get; set; }

        private bool _esprincipal;
        private string _addressTypeDescription;
        private string _addressDescription;

        public bool EsPrincipal
        {
            get
            {
                return _esprincipal;
            }
            set
            {
                // The equality guard keeps listeners from being notified when the same value is
                // assigned again.
                if (_esprincipal != value)
                {
                    _esprincipal = value;
                    RaisedOnPropertyChanged("EsPrincipal");
                }
            }
        }
        public string status { get; set; }
        public string Address_id { get; set; }
        public string customer_relation_id { get; set; }
        public string addrtype { get; set; }
      
        public string StateDescription { get; set; }
        public string CityDescription { get; set; }
        public string MunicipalityDescription { get; set; }

        public string ZoneDescription { get; set; }

        public string CPDescription { get; set; }
        public string BrickDescription { get; set; }
        public bool Deleted { get; set; }
        public bool IsNew
        {
            get
            {
                // The address counts as new until Address_id holds text; an empty string counts
                // the same as null.
                return string.IsNullOrEmpty(Address_id);
            }
        }

        public bool IsEdited { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;



        public void RaisedOnPropertyChanged(string _PropertyName)
        {
            // The event is null when no handler is attached, so invoking it without this check
            // would throw NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(_PropertyName));
            }
        }

        public string AddressDescription
        {
            get
            {
                return _addressDescription;
            }
            set
            {
                if (_addressDescription != value)
                {
                    _addressDescription = value;
                    RaisedOnPropertyChanged("AddressDescription");
                }
            }
        }

        public string AddressTypeDescription
        {
            get
            {
                return _addressTypeDescription;
            }
            set
            {
                if (_addressTypeDescription != value)
                {
                    _addressTypeDescription = value;
                    RaisedOnPropertyChanged("AddressTypeDescription");
                }
            }
        }
    }
}
