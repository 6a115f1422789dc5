/*
 * Builds the layout of one customer row in a list, entirely in code, as a six-row, two-column grid
 * that becomes the cell's view. Each label, span and image binds to a property of the item the
 * cell shows, so content, visibility and background all follow that item. The left column carries
 * the name, two address lines and a "Type1 / Type2" line. The right column carries the category,
 * the next-call text and an image, with a full-width separator at the bottom.
 */
using System;
using Xamarin.Forms;
using static Xamarin.Forms.VisualElement;

namespace DrameVik.Views.Templates
{
    public class CustomerListCell : BaseViewCell
    {
        public CustomerListCell()
        {
            // The columns split the width left after the 10-unit spacing 65/35. Rows 1 to 4 share
            // the height left by the two auto rows (0 and 5) equally.
            var body = new Grid
            {
                ColumnDefinitions = {
                    new ColumnDefinition { Width = new GridLength(.65, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(.35, GridUnitType.Star) }
                },
                RowDefinitions = {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = GridLength.Auto },
                },
                ColumnSpacing = 10,
                RowSpacing = 0,
                Margin = new Thickness(10, 5, 5, 3)
            };

            var lblName = new Label
            {
                Style = CustomerNameStyle,
                Margin = new Thickness(0, 5, 0, 0),
                Text = "Nombre",
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.TailTruncation,
            };
            // The binding path is built once, when the cell is made, by appending the session
            // value's ToString to "NameDescription". A value of 2 binds to "NameDescription2". A
            // cell already made keeps its path if that value changes later.
            lblName.SetBinding(Label.TextProperty, new Binding("NameDescription" + Global.Default.Sesion.CustomerNameType.ToString()));
            // This label and lblEName share cell (0,0). Only the IsAPerson and IsAEntity bindings
            // decide which of them is shown there.
            lblName.SetBinding(IsVisibleProperty, new Binding("IsAPerson"));
            body.Children.Add(lblName, 0, 0);

            var lblEName = new Label
            {
                Style = CustomerNameStyle,
                Margin = new Thickness(0, 5, 0, 0),
                Text = "Nombre",
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            // Unlike lblName, this path is fixed and does not depend on the session setting.
            lblEName.SetBinding(Label.TextProperty, new Binding("NameDescription4"));
            lblEName.SetBinding(IsVisibleProperty, new Binding("IsAEntity"));
            body.Children.Add(lblEName, 0, 0);

            var lblAddress = new Label
            {
                FontSize = 12,
                Text = "Dirección",
                Margin = 0,
                TextColor = KangarooCellLabel,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            // The fixed "Dirección" text only shows until the binding supplies a value.
            lblAddress.SetBinding(Label.TextProperty, new Binding("LineAddress1"));
            body.Children.Add(lblAddress, 0, 1);
            lblAddress.LineBreakMode = LineBreakMode.TailTruncation;

            var lblAddress2 = new Label
            {
                FontSize = 12,
                Text = "Colonia",
                Margin = 0,
                TextColor = KangarooCellLabel,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start,
            };
            lblAddress2.SetBinding(Label.TextProperty, new Binding("LineAddress2"));
            body.Children.Add(lblAddress2, 0, 2);

            // This goes in row 4, leaving row 3 of the left column empty.
            var lblCIDes = new Label
            {
                FontSize = 13,
                Text = "",
                Margin = 0,
                TextColor = KangarooGray,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            body.Children.Add(lblCIDes, 0, 4);

            // The three spans render as, for example, "A / B", with Type1 in bold at size 13 and
            // Type2 in the label's default style.
            Span title = new Span { FontSize = 13, FontAttributes = FontAttributes.Bold };
            title.SetBinding(Span.TextProperty, new Binding("Type1"));
            Span middle = new Span { Text = " / " };
            Span subtitle = new Span();
            subtitle.SetBinding(Span.TextProperty, new Binding("Type2"));
            FormattedString formattedString = new FormattedString();
            formattedString.Spans.Add(title);
            formattedString.Spans.Add(middle);
            formattedString.Spans.Add(subtitle);
            // The spans carry the bindings, so the label's own Text stays unset and FormattedText
            // is what is displayed.
            lblCIDes.FormattedText = formattedString;

            var lblCategory = new Label
            {
                Text = "",
                FontSize = 30,
                TextColor = KangarooGray,
                VerticalOptions= LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.End
            };
            lblCategory.SetBinding(Label.TextProperty, new Binding("Category"));
            body.Children.Add(lblCategory, 1, 0);
            // Spanning rows 0 and 1 gives the size-30 category text room beside the name and first
            // address line, right-aligned by HorizontalTextAlignment.
            Grid.SetRowSpan(lblCategory, 2);

            // AspectFill fills the fixed 58x18 box and may crop the bound image to do so.
            var imgSequence = new Image
            {
                WidthRequest = 58,
                HeightRequest = 18,
                VerticalOptions = LayoutOptions.End,
                Aspect = Aspect.AspectFill,
            };
            imgSequence.SetBinding(Image.SourceProperty, new Binding("SequenceImage"));

            var lblNextCall = new Label
            {
                FontSize = 12,
                TextColor = KangarooGray,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 3, 0, 0),
                HorizontalOptions = LayoutOptions.End,
            };
            lblNextCall.SetBinding(Label.TextProperty, new Binding("CallGoalDescription"));

            var leftStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Horizontal
            };
            leftStack.Children.Add(imgSequence);
            // lblNextCall and lblAgenda both sit in cell (1,3). Children added later draw over
            // earlier ones in the same cell.
            body.Children.Add(lblNextCall, 1, 3);
            // The horizontal stack holds only the sequence image and pushes it to the right edge
            // of column 1 in row 4.
            body.Children.Add(leftStack, 1, 4);

            var lblAgenda = new Label();
            // Neither span here has a binding, so the text they show is the empty text set here.
            Span secTitle = new Span { Text = "", FontAttributes = FontAttributes.Bold, FontSize = 12 };
            Span secMiddle = new Span { Text = "", TextColor = KangarooGray, FontSize = 14 };
            FormattedString formattedSecString = new FormattedString();
            formattedSecString.Spans.Add(secTitle);
            formattedSecString.Spans.Add(secMiddle);
            lblAgenda.FormattedText = formattedSecString;
            lblAgenda.HorizontalTextAlignment = TextAlignment.End;
            body.Children.Add(lblAgenda, 1, 3);

            var boxView = new BoxView { HeightRequest = 1, Margin = new Thickness(0, 10, 0, 0), Opacity = .75, BackgroundColor = Color.FromHex("#CECECE") };
            body.Children.Add(boxView, 0, 5);

            // Spanning both columns makes the 1-unit line run the full row width, 10 units below
            // the row content.
            Grid.SetColumnSpan(boxView, 2);
            // The grid background comes from ActiveMode through CustomerCellConverter, so that
            // converter decides the colour of the whole row.
            body.SetBinding(BackgroundColorProperty, "ActiveMode", converter: new CustomerCellConverter());


            // Assigning the grid as the cell's View is what makes all of the above appear.
            // Everything has to be added to body before this point or it is not part of the cell.
            View = body;
        }
    }
}
