/*
 * Holds one customer phone number for editing, with owner, type and status ids plus Deleted,
 * IsEdited and a derived IsNew flag. Line1 and Line1WithoutExt build display strings from Code,
 * Number and extension on each read. TipoDescripcion, PhoneDescription and notes raise
 * PropertyChanged on a real change; the other properties do not notify.
 */
using System.ComponentModel;

namespace DrameVik.Models
{
    public class CustomerPhoneModel : INotifyPropertyChanged
    {

        private string _tipoDescripcion;
        private string _notes;
        private string _PhoneDescription;

        public string TipoDescripcion
        {
            get
            {
                return _tipoDescripcion;
            }
            set
            {
                if (_tipoDescripcion != value)
                {
                    _tipoDescripcion = value;
                    RaisedOnPropertyChanged("TipoDescripcion");
                }
            }

        }

        public string PhoneDescription
        {
            get
            {
                return _PhoneDescription;
            }
            set
            {
                if (_PhoneDescription != value)
                {
                    _PhoneDescription = value;
                    RaisedOnPropertyChanged("PhoneDescription");
                }
            }
        }

        public string Line1
        {
            get
            {
                string iWord = "";

                // A null Code becomes empty and leaves a leading space; Code "55" and Number
                // "1234" give "55 1234".
                iWord = (Code != null ? Code : "") + " " + Number;

                // The extension goes in parentheses with no space before it, so extension "12"
                // makes "55 1234(12)"; null or empty adds nothing.
                if (!string.IsNullOrEmpty(extension))
                {
                    iWord += "(" + extension + ")";
                }
                return iWord;
            }
        }

        public string Line1WithoutExt
        {
            get
            {
                string iWord = "";

                // Same text as Line1 before the extension is appended.
                iWord = (Code != null? Code: "") + " " + Number;

                return iWord;
            }
        }

        public string Code { get; set; }
        public string Number { get; set; }
        public string extension { get; set; }
        public string notes
        {
            get
            {
                return _notes;
            }
            set
            {
                if (_notes != value)
                {
                    _notes = value;
                    RaisedOnPropertyChanged("notes");
                }
            }
        }
        public string phone_owner { get; set; }
        public string phone_type { get; set; }
        public string status { get; set; }
        public string phone_id { get; set; }
        public string OwnerDescription { get; set; }
        public bool Deleted { get; set; }
        public bool IsNew
        {
            get
            {
                // IsNew depends only on phone_id; an empty string counts the same as null.
                return string.IsNullOrEmpty(phone_id);
            }
        }

        public bool IsEdited { get; set; }


        public event PropertyChangedEventHandler PropertyChanged;



        /// <summary>
        /// The notifying setters pass the property name as written, such as "notes" in lower case,
        /// which bindings must match.
        /// </summary>
        public void RaisedOnPropertyChanged(string _PropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(_PropertyName));
            }
        }
    }
}
