/*
 * Holds one product's sample counts for binding. The id, name, delivered and available counts
 * notify bound views, while Residual and Recipt are plain values.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    public class SampleEntryModel : INotifyPropertyChanged
    {
        private int _productId;
        public int ProductId
        {
            get { return _productId; }
            set
            {
                // Raises on every assignment, even with the same value; the four notifying setters
                // behave alike.
                _productId = value;
                OnPropertyChanged("ProductId");
            }
        }
        private string _productName;
        public string ProductName
        {
            get { return _productName; }
            set
            {
                _productName = value;
                OnPropertyChanged("ProductName");
            }
        }
        private int _delivered;
        public int Delivered
        {
            get { return _delivered; }
            set
            {
                _delivered = value;
                OnPropertyChanged("Delivered");
            }
        }
        private int _available;
        public int Available
        {
            get { return _available; }
            set
            {
                _available = value;
                OnPropertyChanged("Available");
            }
        }
        /// <summary>
        /// Not derived from Delivered and Available and not notified, so a view bound to these does
        /// not refresh when they change.
        /// </summary>
        public int Residual { get; set; }
        public int Recipt { get; set; }

        
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual, so a subclass can hook every notification; the null-conditional call skips
        /// raising when nothing listens.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
