/*
 * Minimal INotifyPropertyChanged base class. OnPropertyChanged raises PropertyChanged, and
 * CallerMemberName supplies the property name when a setter calls it without an argument.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DrameVik.ViewModels
{
    public class BaseVm : INotifyPropertyChanged
    {
        public BaseVm()
        {
        }
        
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
