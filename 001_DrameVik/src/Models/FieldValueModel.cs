/*
 * Pairs a field name with a value, an optional list of catalog choices and a selected choice that
 * notifies bound views.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DrameVik.Models
{
    public class FieldValueModel : INotifyPropertyChanged
    {
        /// <summary>
        /// IsEnable starts true, unlike the other bools, which default to false.
        /// </summary>
        public FieldValueModel()
        {
            IsEnable = true;
        }
        public string Field { get; set; }
        public string Value { get; set; }
        public string Extra1 { get; set; }
        public bool Extra2 { get; set; }
        public bool Extra3 { get; set; }
        public ObservableCollection<UserCatalogInfo> ValueCollection { get; set; }
        private UserCatalogInfo _selectedValue;
        public UserCatalogInfo SelectedValue
        {
            get
            {
                return _selectedValue;
            }
            set
            {
                // There is no equality check, so every assignment raises SelectedValue, even the
                // same object again. Value, IdValue and the Extra fields do not notify at all.
                _selectedValue = value;
                OnPropertyChanged("SelectedValue");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        public string IdValue { get; set; }
        public bool IsEnable { get; set; }
    }
}
