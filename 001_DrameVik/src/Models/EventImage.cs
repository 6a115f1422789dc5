/*
 * Holds a photo attached to an event and a customer, with a note and a type. Only the setters of
 * Note and EventImageTypeDescription raise PropertyChanged. IsNew is true while ID is null or
 * empty, and Deleted and IsEdited are plain flags set by callers.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    public class EventImage : INotifyPropertyChanged
    {
        public string ID { get; set; }
        public string EventId { get; set; }
        public string CustomerId { get; set; }

        private string _note;
        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                // Raises the event only on a real change, so assigning the current text again
                // fires nothing.
                if (_note != value)
                {
                    _note = value;
                    OnPropertyChanged("Note");
                }
            }
        }
        public byte[] Image { get; set; }

        public bool Deleted { get; set; }
        public bool IsNew
        {
            get
            {
                return string.IsNullOrEmpty(this.ID);
            }
        }
        public bool IsEdited { get; set; }

        public string EventImageType { get; set; }
        private string _EventImageTypeDescription;
        public string EventImageTypeDescription
        {
            get
            {
                return _EventImageTypeDescription;
            }
            set
            {
                if (_EventImageTypeDescription != value)
                {
                    _EventImageTypeDescription = value;
                    OnPropertyChanged("EventImageTypeDescription");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional call skips raising when nothing is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
