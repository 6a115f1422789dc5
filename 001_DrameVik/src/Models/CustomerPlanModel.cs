/*
 * Holds one customer's call plan entry, with week, day, hour, contact and virtual-call settings,
 * for display and editing. Most display strings are stored fields that raise PropertyChanged on a
 * real change, while Line1, Line2, EventContactDescription and virtualvisible are computed on each
 * read. Those computed properties raise no notification of their own, so a bound view sees their
 * new values only when it reads them again. Unlike the address and phone models, IsNew is a plain
 * settable flag rather than being derived from an id.
 */
using System.ComponentModel;

namespace DrameVik.Models
{
    public class CustomerPlanModel : INotifyPropertyChanged
    {
        private string _semana;
        private string _dia;
        private string _hora;
        private string _eventContact;
        private string _eventContactDescription2;
        private string _lineDescription;
        private string _lineDescription2;
        private string _virtualCall;
        private bool _planVirtualCall;

        public string Semana
        {
            get
            {
                return _semana;
            }
            set
            {
                if (_semana != value)
                {
                    _semana = value;
                    RaisedOnPropertyChanged("Semana");
                }
            }
        }

        public string Dia
        {
            get
            {
                return _dia;
            }
            set
            {
                if (_dia != value)
                {
                    _dia = value;
                    RaisedOnPropertyChanged("Dia");
                }
            }
        }

        public string Hora
        {
            get
            {
                return _hora;
            }
            set
            {
                if (_hora != value)
                {
                    _hora = value;
                    RaisedOnPropertyChanged("Hora");
                }
            }
        }

        public string Line1
        {
            get
            {
                // Joins Semana and Dia with one space; Semana "1" and Dia "Lunes" give "1 Lunes",
                // and nulls become empty.
                return  Semana + " "+ Dia ;
            }
        }

        public string LineDescription
        {
            get
            {
                return _lineDescription;
            }
            set
            {
                if (_lineDescription != value)
                {
                    _lineDescription = value;
                    RaisedOnPropertyChanged("LineDescription");
                }
            }
        }

        public string Line2
        {
            get
            {
                // Shows "Día: " plus PlanDay when it has text, else the placeholder "---"; PlanDay
                // "3" gives "Día: 3".
                if (!string.IsNullOrEmpty(PlanDay))
                {
                    return "Día: " + PlanDay ;
                }
                else
                {
                    return "---";
                }
            }
        }

        public string LineDescription2
        {
            get
            {
                return _lineDescription2;
            }
            set
            {
                if (_lineDescription2 != value)
                {
                    _lineDescription2 = value;
                    RaisedOnPropertyChanged("LineDescription2");
                }
            }
        }

        /// <summary>
        /// call_week, call_day and call_hour are plain properties kept apart from Semana, Dia and
        /// Hora; nothing here copies one set into the other.
        /// </summary>
        public string call_week { get; set; }
        public string call_day { get; set; }
        public string call_hour { get; set; }
        public string status { get; set; }
        public string event_contact
        {
            get
            {
                return _eventContact;
            }
            set
            {
                if (_eventContact != value)
                {
                    _eventContact = value;
                    // Changing event_contact raises no notification for EventContactDescription,
                    // even though that value depends on it.
                    RaisedOnPropertyChanged("event_contact");
                }
            }
        }
        public string ID { get; set; }

        public string EventContactDescription
        {
            get
            {
                if (!string.IsNullOrEmpty(event_contact))
                {
                    // Only the exact strings "Yes" or "1" map to "CC"; the comparison is
                    // case-sensitive, so "yes" or "true" give an empty string.
                    if (event_contact == "Yes" || event_contact == "1")
                    {
                        return "CC";
                    }
                    else
                    {
                        return "";
                    }
                }
                else
                {
                    return "";
                }
            }
        }

        public string EventContactDescription2
        {
            get
            {
                return _eventContactDescription2;
            }
            set
            {
                if (_eventContactDescription2 != value)
                {
                    _eventContactDescription2 = value;
                    RaisedOnPropertyChanged("EventContactDescription2");
                }
            }
        }

        public bool Deleted { get; set; }
        /// <summary>
        /// Set by the caller; unlike the other models it is not computed from ID.
        /// </summary>
        public bool IsNew { get; set; }

        public bool IsEdited { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisedOnPropertyChanged(string _PropertyName)
        {
            // Checks for subscribers because the event field is null when none are attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(_PropertyName));
            }
        }

        public string CustomerId { get; set; }

        public string VirtualCall
        {
            get
            {
                return _virtualCall;
            }
            set
            {
                if (_virtualCall != value)
                {
                    _virtualCall = value;
                    // virtualvisible reads VirtualCall but gets no change notification of its own
                    // here.
                    RaisedOnPropertyChanged("VirtualCall");
                }
            }
        }

        public bool PlanVirtualCall
        {
            get
            {
                return _planVirtualCall;
            }
            set
            {
                if (_planVirtualCall != value)
                {
                    _planVirtualCall = value;
                    RaisedOnPropertyChanged("PlanVirtualCall");
                }
            }
        }

        public bool virtualvisible
        {
            get
            {
                // Same rule as EventContactDescription: true only for exactly "Yes" or "1", false
                // for null, empty or any other text.
                if (VirtualCall == "Yes" || VirtualCall == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// PlanDay drives Line2 but is a plain property, so setting it raises no notification.
        /// </summary>
        public string PlanDay { get; set; }
    }
}
