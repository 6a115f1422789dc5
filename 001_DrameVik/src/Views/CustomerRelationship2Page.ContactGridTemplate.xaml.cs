/*
 * Builds a data template for one contact card: a grid of ten fixed-height rows, each holding a
 * label bound to one property of the item the card shows, with a one-unit separator line under the
 * grid. The template holds a factory, so every card gets its own new controls. Styles and colors
 * are read from the application's resource dictionary each time a card is built, so those keys
 * must exist then.
 */
using Syncfusion.ListView.XForms;
using DrameVik.ViewModels;
using DrameVik.Models;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using DrameVik.Views.User;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerRelationship2Page : ContentPage
    {
        /// <summary>
        /// Get-only auto property, so it can be assigned only in the constructor; it is set exactly
        /// once below.
        /// </summary>
        DataTemplate loadDataTemplate { get; }

        public CustomerRelationship2Page()
        {
            // Loads the page's compiled XAML before the template is created.
            InitializeComponent();

            // The lambda does not run here; it runs each time a view is made from the template,
            // and the item becomes that view's binding context.
            loadDataTemplate = new DataTemplate(() =>
            {
                // Left margin 10 and top and bottom margins 5 indent the card; zero row spacing
                // keeps the rows touching.
                Grid grid = new Grid() { RowSpacing = 0, Margin = new Thickness(10, 5, 0, 5) };
                // Ten absolute rows of 20 make the grid 200 units tall whatever the text, so a row
                // does not grow for longer content.
                float height = 20;
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Absolute) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(height, GridUnitType.Absolute) });


                // The resource indexer throws if the key is missing, and the cast throws if the
                // value is not a Style.
                Label title = new Label
                {
                    Style = (Style)Application.Current.Resources["CustomerLabel1"]
                };
                // The path is resolved against the item; if the item lacks the property, the label
                // stays empty instead of throwing.
                title.SetBinding(Xamarin.Forms.Label.TextProperty, new Xamarin.Forms.Binding("PositionDescription"));

                Label name = new Label
                {
                    Style = (Style)Application.Current.Resources["CustomerLabel1"],
                    FontAttributes = FontAttributes.Bold
                };
                name.SetBinding(Label.TextProperty, new Binding("Name"));

                Label area = new Label
                {
                    Style = (Style)Application.Current.Resources["CustomerLabel1"]
                };
                area.SetBinding(Label.TextProperty, new Binding("AreaDescription"));
                // Tail truncation cuts a long area text with an ellipsis so it keeps to one line.
                area.LineBreakMode = LineBreakMode.TailTruncation;

                Label decision = new Label
                {
                    Style = (Style)Application.Current.Resources["CustomerLabel1"]
                };
                decision.SetBinding(Label.TextProperty, new Binding("DecisionDescription"));

                Label email = new Label
                {
                    Style = (Style)Application.Current.Resources["CustomerLabel1"]
                };
                email.SetBinding(Label.TextProperty, new Binding("Email"));
                // A value set directly on the label takes precedence over any text color set by
                // the style.
                email.TextColor = (Color)Application.Current.Resources["KangarooColor2"];

                Label phone = new Label
                {
                    Style = (Style)Application.Current.Resources["CustomerLabel1"]
                };
                phone.SetBinding(Label.TextProperty, new Binding("Phone"));

                Label birthdate = new Label
                {
                    Style = (Style)Application.Current.Resources["CustomerLabel1"]
                };
                birthdate.SetBinding(Label.TextProperty, new Binding("BirthDateDescription"));

                Label contactPeople = new Label
                {
                    Style = (Style)Application.Current.Resources["CustomerLabel1"]
                };
                contactPeople.SetBinding(Label.TextProperty, new Binding("ContactPeopleDescription"));

                Label style = new Label
                {
                    Style = (Style)Application.Current.Resources["CustomerLabel1"],
                    FontAttributes = FontAttributes.Italic
                };
                style.SetBinding(Label.TextProperty, new Binding("StyleDescription"));

                Label note = new Label
                {
                    Style = (Style)Application.Current.Resources["CustomerLabel1"],
                    FontAttributes = FontAttributes.Italic
                };
                note.SetBinding(Label.TextProperty, new Binding("OtherInfo"));

                // With no row or column given, the title goes to row 0, column 0; the others fill
                // rows 1 to 9 in column 0, one label per row.
                grid.Children.Add(title);
                grid.Children.Add(name, 0, 1);
                grid.Children.Add(area, 0, 2);
                grid.Children.Add(decision, 0, 3);
                grid.Children.Add(email, 0, 4);
                grid.Children.Add(phone, 0, 5);
                grid.Children.Add(birthdate, 0, 6);
                grid.Children.Add(contactPeople, 0, 7);
                grid.Children.Add(style, 0, 8);
                grid.Children.Add(note, 0, 9);

                // The vertical stack puts the separator directly under the grid; the right margin
                // of 10 pairs with the grid's left margin.
                var chartCellTemplate = new StackLayout() { Spacing = 0, Margin = new Thickness(0, 0, 10, 0) };
                chartCellTemplate.Children.Add(grid);

                // A one-unit-high box colored from resources acts as the divider line between
                // cards.
                BoxView sep = new BoxView { BackgroundColor = (Color)Application.Current.Resources["KangarooSeparator"], Margin = new Thickness(10, 0, 5, 0), HeightRequest = 1 };
                chartCellTemplate.Children.Add(sep);


                // The stack is the root view of each card, so both the grid and the separator
                // belong to every item.
                return chartCellTemplate;
            });

        }
    }
}
