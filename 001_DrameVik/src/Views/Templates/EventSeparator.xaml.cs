/*
 * Compiled XAML view whose code-behind builds its layout and exposes its binding context as an
 * edit view model.
 */
using DrameVik.ViewModels;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views.Templates
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventSeparator : Xamarin.Forms.ContentView
    {
        /// <summary>
        /// Yields null whenever BindingContext is unset or holds another type, because it uses an
        /// as cast.
        /// </summary>
        private EventEditViewModel _viewModel { get => BindingContext as EventEditViewModel; }

        public EventSeparator()
        {
            InitializeComponent ();
        }
    }
}
