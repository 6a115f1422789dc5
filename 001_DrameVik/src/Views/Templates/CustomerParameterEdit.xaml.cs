/*
 * A Xamarin.Forms content view whose title label can be set when it is built, with typed access to
 * its binding context.
 */
using DrameVik.ViewModels;
using Xamarin.Forms;

namespace DrameVik.Views.Templates
{
    public partial class CustomerParameterEdit : ContentView
    {
        
        /// <summary>
        /// Returns null if the binding context is unset or of another type.
        /// </summary>
        CustomerEditViewModel _viewModel
        {
            get
            {
                return this.BindingContext as CustomerEditViewModel;
            }
        }

        public CustomerParameterEdit()
        {
            InitializeComponent();
        }

        public CustomerParameterEdit(string sLabel)
        {
            InitializeComponent();

            // This must follow InitializeComponent, which creates lblTitle.
            lblTitle.Text = sLabel;
            
        }
      
    }
}
