/*
 * Holds counters per customer type, with totals and text labels derived from the counts on each
 * read. HomeEventModel tracks done and pending counts and never notifies. HomeCustomerModel tracks
 * active and inactive counts and notifies only for Count and Value. StatidisticModel inherits
 * HomeCustomerModel unchanged.
 */
using System.ComponentModel;

namespace DrameVik.Models
{
    public class HomeEventModel
    {
        public string CustomerType { get; set; }
        public string Name { get; set; }
        public int Done { get; set; }
        public int Pend { get; set; }
        public int Total {
            get
            {
                // Computed on each read, so Done 3 and Pend 2 give 5.
                return Done + Pend;
            }
        }
        public string Image { get; set; }
        public string DoneText{
            get
            {
                // Done 3 renders as "Regis. 3".
                return string.Format("Regis. {0}",Done.ToString());
            }
        }
        public string PendText
        {
            get
            {
                return string.Format("Pend. {0}", Pend.ToString());
            }
        }
        public string Color { get; set; }
    }

    public class HomeCustomerModel : INotifyPropertyChanged
    {
        private int _iCount;
        private double _Value;

        public string CustomerType { get; set; }
        public string Name { get; set; }
        public int Actv { get; set; }
        public int Inac { get; set; }
        public int Total
        {
            get
            {
                // Actv 4 and Inac 1 give Total 5; Total, ActvText and InacText raise no
                // notification when Actv or Inac change.
                return Actv + Inac;
            }
        }
        public string Image { get; set; }
        public string Color { get; set; }

        public string ActvText
        {
            get
            {
                return string.Format("{0} actv.", Actv.ToString());
            }
        }
        public string InacText
        {
            get
            {
                return string.Format("{0} inac.", Inac.ToString());
            }
        }

        public int Count
        {
            get
            {
                return _iCount;
            }
            set
            {
                if (value != _iCount)
                {
                    _iCount = value;
                    RaisedOnPropertyChanged("Count");
                }
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

      

        public void RaisedOnPropertyChanged(string _PropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(_PropertyName));
            }
        }

        public double Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // Uses exact double comparison, so any different value notifies, and setting NaN
                // always notifies because NaN never equals itself.
                if (value != _Value)
                {
                    _Value = value;
                    RaisedOnPropertyChanged("Value");
                }
            }
        }
    }

   

   

    /// <summary>
    /// Adds nothing to HomeCustomerModel, so it carries the same counts, labels and notifications.
    /// </summary>
    public class StatidisticModel : HomeCustomerModel
    {

    }
}
