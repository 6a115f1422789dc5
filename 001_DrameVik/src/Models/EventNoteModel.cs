/*
 * Holds one note attached to an event and a product, with type and subtype texts. Only
 * ProductName, TypeDescription, SubTypeDescription, Note and TDescription raise PropertyChanged,
 * and only when the new value differs; the other properties are plain. IsNew is derived from an
 * empty ID, while IsEdited and Deleted are plain flags that callers set.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    public class EventNoteModel : INotifyPropertyChanged
    {
        string _productName;

        public string ID { get; set; }

        public string EventId { get; set; }

        public int ProductId { get; set; }

        public string ProductName
        {
            get
            {
                return _productName;
            }
            set
            {
                if (_productName != value)
                {
                    _productName = value;
                    OnPropertyChanged();
                }
            }
        }

        public string Type { get; set; }

        string _TypeDescription;
        public string TypeDescription
        {
            get
            {
                return _TypeDescription;
            }
            set
            {
                if (_TypeDescription != value)
                {
                    _TypeDescription = value;
                    OnPropertyChanged();
                }
            }
        }

        public string SubType { get; set; }

        string _SubTypeDescription;

        public string SubTypeDescription
        {
            get
            {
                return _SubTypeDescription;
            }
            set
            {
                if (_SubTypeDescription != value)
                {
                    _SubTypeDescription = value;
                    OnPropertyChanged();
                }
            }
        }

        string _note;

        public string Note
        {
            get
            {
                return _note;
            }
            set
            {
                if (_note != value)
                {
                    _note = value;
                    OnPropertyChanged();
                }
            }
        }



        /// <summary>
        /// Joins type and subtype with a colon when a subtype exists, e.g. "A" and "B" give "A:B";
        /// a null or empty subtype returns only TypeDescription. No notification is raised for this
        /// property when either part changes.
        /// </summary>
        public string TypeSubTypeDescription
        {
            get
            {
                if (!String.IsNullOrEmpty(this.SubTypeDescription))
                {
                    return this.TypeDescription + ":" + this.SubTypeDescription;
                }
                return this.TypeDescription;
            }
        }

        string _TDescription;
        public string TDescription
        {
            get
            {
                return _TDescription;
            }
            set
            {
                if (_TDescription != value)
                {
                    _TDescription = value;
                    OnPropertyChanged();
                }
            }
        }

        public DateTime? EventDate { get; set; }

        /// <summary>
        /// Uses a fixed pattern that does not depend on the shared date format; MMM gives the
        /// current culture's month abbreviation. No date gives "".
        /// </summary>
        public string DateTimeDescription
        {
            get
            {
                if (EventDate != null)
                {
                    return this.EventDate.Value.ToString("dd/MMM/yyyy HH:mm");
                }
                return "";
            }
        }

        public bool IsEditable { get; set; }

        public bool Deleted { get; set; }

        /// <summary>
        /// True while ID is null or empty, so assigning any ID makes the note no longer new.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return String.IsNullOrEmpty(this.ID);

            }
        }

        public bool IsEdited { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters above pass no
        /// argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


    }
}
