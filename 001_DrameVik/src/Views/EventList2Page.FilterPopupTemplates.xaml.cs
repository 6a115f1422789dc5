/*
 * Supplies two data templates for this page's filter popup: one builds a bold, centered "Filtros"
 * label, and the other builds a stack holding an EventFilterData view that can be found by name.
 */
using DrameVik.ViewModels;
using DrameVik.Views.Templates;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    public partial class EventList2Page : ContentPage
    {
        /// <summary>
        /// The factory runs each time the template is instantiated, so every use gets its own
        /// Label.
        /// </summary>
        private readonly DataTemplate NoDatosFiltrosDataTemplate = new DataTemplate(() =>
        {
            Label lbl = new Label
            {
                Text = "Filtros",
                Margin = new Thickness(10, 5, 0, 5),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
            };
            return lbl;
        });

        private readonly DataTemplate FiltrosDataTemplate = new DataTemplate(() =>
        {
            EventFilterData filters1 = new EventFilterData
            {
                StyleId = "filters1",
            };
            StackLayout stack = new StackLayout();
            // Each stack gets a fresh scope, so every instance registers its own "filters1"
            // without clashing with other instances.
            NameScope scope = new NameScope();
            NameScope.SetNameScope(stack, scope);
            ((INameScope)scope).RegisterName("filters1", filters1);
            stack.Children.Add(filters1);
            return stack;
        });
    }
}
