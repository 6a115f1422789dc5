using System;
using System.Linq;
using DrameVik.ViewModels;
using Realms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToDoListPage : ContentPage
    {
        public ToDoListPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }
        #region events
        void Handle_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            var vm = (ToDoListPageVM)BindingContext;

            try
            {
                switch (e.Index)
                {
                    case 0:
                        vm.FilterCommand();
                        
                        break;
                    case 1:
                        vm.FilterCommand();
                        break;
                    case 2:
                        vm.FilterCommand();
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                // An exception from the cast or the filter is only written to the console, so the
                // page keeps running.
                Console.WriteLine(ex.Message);
            }
        }

        void Handle_SelectionChanged_1(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
        {
            if (e.AddedItems != null && e.AddedItems.Count > 0)
            {

                ToDoListPageVM vm = (ToDoListPageVM)BindingContext;

                vm.CheckItemsCommand.Execute(e.AddedItems[0]);
                // Clearing the selection lets the same row be tapped again and raise this event
                // once more.
                listview1.SelectedItem = null;

            }

        }

    }
    #endregion
}
