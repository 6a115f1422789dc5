/*
 * Holds one product line of an event, with an ordering Sequence and change-tracking flags. It is
 * the base of EventSampleModel and, through that class, of CustomerModel.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    public class EventProductModel : INotifyPropertyChanged
    {
        int _sequence;
        public EventProductModel()
        {
            this.ItWasModified = false;
        }

        public bool ItWasModified { get; set; }
	    /// <summary>
	    /// Defaults to true, unlike the other flags.
	    /// </summary>
	    public bool IsEditableScreen { get; set; } = true;

        public string ID { get; set; }

        public string EventId { get; set; }

        public int ProductId { get; set; }

        public string ProductName { get; set; }

        /// <summary>
        /// Only a changed value sets ItWasModified and raises PropertyChanged; assigning the
        /// current value does neither.
        /// </summary>
        public int Sequence
        {
            get
            {
                return _sequence;
            }
            set
            {
                if (_sequence != value)
                {
                    _sequence = value;
                    this.ItWasModified=true;
                    OnPropertyChanged();
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual and protected, so the EventSampleModel setters raise their notifications through
        /// it.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public bool Deleted { get; set; }

        public bool IsNew
        {
            get
            {
                return String.IsNullOrEmpty(this.ID);

            }
        }

        public bool IsEdited { get; set; }
    }
}
