/*
 * Extends the product line with a quantity, a text quantity and an available count, all notifying
 * through the inherited OnPropertyChanged.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    public class EventSampleModel : EventProductModel, INotifyPropertyChanged
    {
        int? _quantity;

        string _quantity2;

        int _available;

        string _availableDescription;

        /// <summary>
        /// Assigning Quantity 0 changes it from null and so sets ItWasModified; the last line
        /// clears that flag again and must stay after the other assignments.
        /// </summary>
        public EventSampleModel()
        {
            this.Quantity = 0;
            this.Available = 0;
            this.ItWasModified = false;
        }

        /// <summary>
        /// A differing value notifies and marks the line modified; Quantity2 behaves the same way
        /// for its text.
        /// </summary>
        public int? Quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                if (_quantity != value)
                {
                    _quantity = value;
                    OnPropertyChanged();
                    this.ItWasModified = true;
                }
            }
        }

        public string Quantity2
        {
            get
            {
                return _quantity2;
            }
            set
            {
                if (_quantity2 != value)
                {
                    _quantity2 = value;
                    OnPropertyChanged();
                    this.ItWasModified = true;
                }
            }
        }

        /// <summary>
        /// Always notifies, even for an unchanged value, and rewrites AvailableDescription, e.g. 12
        /// gives "Disponible:12"; it does not set ItWasModified.
        /// </summary>
        public int Available
        {
            get
            {
                return _available;
            }
            set
            {


                _available = value;
                OnPropertyChanged();
                this.AvailableDescription = "Disponible:" + value.ToString();
            }
        }

        public string AvailableDescription
        {
            get
            {
                return _availableDescription;
            }
            set
            {

                if (_availableDescription != value)
                {
                    _availableDescription = value;
                    OnPropertyChanged();
                }
            }
        }
    }
}
