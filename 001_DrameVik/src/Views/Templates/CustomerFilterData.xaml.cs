/*
 * Handle_Clicked resets the filter inputs by removing the selection from four selection controls
 * and clearing five autocomplete controls.
 */
using DrameVik.ViewModels;
using Xamarin.Forms;
using System;

namespace DrameVik.Views.Templates
{
    public partial class CustomerFilterData : ContentView
    {
        /// <summary>
        /// Evaluated on each access, so it yields null whenever the binding context is not a
        /// CustomersPageModel.
        /// </summary>
        private CustomersPageModel _viewModel => BindingContext as CustomersPageModel;
       
        public CustomerFilterData()
        {
            InitializeComponent();
        }

        void Handle_Clicked(object sender, System.EventArgs e)
        {
            // An index of -1 leaves the control with no item selected.
            ddlCategory.SelectedIndex = -1;
            ddlSpecialty.SelectedIndex = -1;
            ddlGeografia.SelectedIndex = -1;
            ddlTarget.SelectedIndex = -1;
            autoComplete1.Clear();
            autoComplete2.Clear();
            autoComplete3.Clear();
            autoComplete4.Clear();
            autoComplete5.Clear();
        }

        void Button_Clicked(object sender, EventArgs e)
        {
        }
    }
}
