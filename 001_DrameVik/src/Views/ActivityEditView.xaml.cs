/*
 * Code-behind for the activity edit page: when a binding context is set, it is cast to
 * ActivityEditViewModel and kept in ViewModel. Init forwards the entry to that view model, so the
 * binding context must be set before Init is called.
 */
using DrameVik.Interfaces;
using DrameVik.ViewModels;
using DrameVik.Repositories;
using DrameVik.Models;
using DrameVik.Services;
using Ninject;
using Syncfusion.SfDataGrid.XForms;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    public partial class ActivityEditView : BaseContentPage, IView<ActivityEditViewModel>
    {

        public ActivityEditView()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext == null)
                return;

            // A binding context of any other type makes this cast throw.
            ViewModel = (ActivityEditViewModel)BindingContext;
        }

        public async Task Init(ExtraActivityModel entry)
        {
            await ViewModel.Init(entry);
        }

        public ActivityEditViewModel ViewModel { get; private set; }
    }
}
