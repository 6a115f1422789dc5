/*
 * Code-behind for a reusable view; the constructor loads its markup through InitializeComponent.
 */
using Xamarin.Forms;

namespace DrameVik.Views.Templates
{
    public partial class CustomerGralAddressCell : ContentView
    {
        public CustomerGralAddressCell()
        {
            InitializeComponent();
        }
    }
}
