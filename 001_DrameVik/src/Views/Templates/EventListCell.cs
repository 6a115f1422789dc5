/*
 * Builds, entirely in code, the row shown for each item of an event list: an eight-row, two-column
 * grid. The left column stacks name, address, dates and type text. The right column holds a
 * category, call-goal text and a set of status badges. Every value comes from bindings resolved
 * against the cell's BindingContext, so the constructor wires paths once and the item's properties
 * decide the text, colors and which overlapping elements show. Status badges are Buttons on iOS
 * and bordered Labels elsewhere; two more badges are added on every platform, and the grid
 * background follows the item's ActiveMode through a converter.
 */
using System;

using Xamarin.Forms;
using static Xamarin.Forms.VisualElement;
using Syncfusion.XForms.Border;

namespace DrameVik.Views.Templates
{
    /// <summary>
    /// List cell whose whole visual tree is created in the constructor. The styles and colors it
    /// uses (CustomerNameStyle and the Kangaroo* values) are referenced by name and not declared
    /// here.
    /// </summary>
    public class EventListCell : BaseViewCell
    {
        /// <summary>
        /// Runs once per cell instance. Nothing is read from the item here, because every
        /// data-dependent value is a binding. Giving the cell a new BindingContext therefore
        /// refreshes every label without rebuilding the tree.
        /// </summary>
        public EventListCell()
        {
            // The columns split the width 0.8 to 0.2 after the 10-unit column spacing. For
            // example, a 400-unit-wide grid less the 10-unit left and right margins leaves 380,
            // minus 10 spacing is 370, giving 296 and 74. Row 0 and row 7 size to their content,
            // while rows 1–6 share the remaining height equally.
            var grid = new Grid
            {
                Margin = new Thickness(5, 5, 5, 3),
                ColumnSpacing = 10,
                RowSpacing = 2,
                ColumnDefinitions =
                {
                    new ColumnDefinition{Width= new GridLength(0.8, GridUnitType.Star) },
                    new ColumnDefinition{Width= new GridLength(0.2, GridUnitType.Star) },
                },
                RowDefinitions = {
                    new RowDefinition{Height = GridLength.Auto },
                    new RowDefinition{Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition{Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition{Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition{Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition{Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition{Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition{Height = GridLength.Auto }
                }
            };

            // The literal Text is what the label holds until the Text binding below delivers a
            // value from the item.
            var lblName = new Label
            {
                Style = CustomerNameStyle,
                Margin = new Thickness(0, 5, 0, 0),
                Text = "Nombre",
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.WordWrap
            };
            // The path is assembled from a prefix plus the session's CustomerNameType, so a value
            // printing as 2 binds to "NameDescription2". The path is fixed when the cell is built,
            // so changing CustomerNameType afterwards does not rebind cells that already exist.
            lblName.SetBinding(Label.TextProperty,
                               string.Concat("NameDescription", Global.Default.Sesion.CustomerNameType.ToString()));
            // This label and lbname2 are placed in the same cell (0,0). Their IsAPerson and
            // IsAEntity flags decide which name text is visible; if both are true, both are drawn
            // on top of each other.
            lblName.SetBinding(IsVisibleProperty, "IsAPerson");

            grid.Children.Add(lblName, 0, 0);

            var lbname2 = new Label
            {
                Style = CustomerNameStyle,
                Margin = new Thickness(0, 5, 0, 0),
                Text = "Nombre",
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start,
                LineBreakMode = LineBreakMode.WordWrap
            };

            // Unlike lblName, this path is constant and does not depend on the session's name
            // type.
            lbname2.SetBinding(Label.TextProperty, "NameDescription4");
            lbname2.SetBinding(IsVisibleProperty, "IsAEntity");
            grid.Children.Add(lbname2, 0, 0);

            // The address lines use 12-point text in KangarooCellLabel, which is smaller and
            // differently colored than the name above them.
            var lblAdress = new Label
            {
                FontSize = 12,
                Text = "Dirección",
                Margin = 0,
                TextColor = KangarooCellLabel,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start
            };

            lblAdress.SetBinding(Label.TextProperty, "LineAddress1");
            grid.Children.Add(lblAdress, 0, 1);
            // WordWrap is set after the label is added to the grid. That is still before the cell
            // is shown, so long addresses wrap the same way as LineAddress2.
            lblAdress.LineBreakMode = LineBreakMode.WordWrap;

            var lblAdress2 = new Label
            {
                FontSize = 12,
                Text = "Colonia",
                Margin = 0,
                TextColor = KangarooCellLabel,
                LineBreakMode = LineBreakMode.WordWrap,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            // The second address line goes in row 2, directly under LineAddress1 in row 1.
            lblAdress2.SetBinding(Label.TextProperty, "LineAddress2");
            grid.Children.Add(lblAdress2, 0, 2);

            // This label receives no binding, so it always shows empty text. It occupies cell
            // (0,3), the same cell lblFechaVis is later added to.
            var lblCityState = new Label
            {
                FontSize = 15,
                Text = "",
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            grid.Children.Add(lblCityState, 0, 3);

            var lblFechaProg = new Label
            {
                FontSize = 13,
                TextColor = KangarooCellLabel,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            // Only this span is bound, so the fixed "FP: " prefix stays while the date part
            // changes with ProgramDateDescription2.
            var spanProgramDate = new Span();
            spanProgramDate.SetBinding(Span.TextProperty, "ProgramDateDescription2");
            lblFechaProg.FormattedText = new FormattedString
            {
                Spans = { new Span { Text = "FP: " },
                    spanProgramDate }
            };
            // Bold register-date line. It and the "Estatus" badge bound to RegisteredEvent share
            // the same flag, so the two appear and disappear together.
            var lblFechaVis = new Label
            {
                FontSize = 13,
                Text = "",
                FontAttributes = FontAttributes.Bold,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            lblFechaVis.SetBinding(IsVisibleProperty, "RegisteredEvent");
            var spanRegisterDate = new Span();
            // The "FR: " prefix span is static; this span supplies the date from
            // RegisterDateTimeDescription.
            spanRegisterDate.SetBinding(Span.TextProperty, "RegisterDateTimeDescription");
            lblFechaVis.FormattedText = new FormattedString
            {
                Spans =
                {
                    new Span { Text = "FR: " },
                    spanRegisterDate,
                }
            };
            // Fixed glyph in green, shown beside the program date only when the item's
            // ReprogramEventicon is true.
            var Reprogram = new Label
            {
                FontSize = 16,
                Text = "🔽",
                Margin = 0,
                TextColor = Color.Green,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Reprogram.SetBinding(IsVisibleProperty, "ReprogramEventicon");
            // Horizontal stack with 6 units of spacing, so the program date and the glyph sit on
            // one line in row 4. When the glyph is hidden, the stack collapses around the date
            // alone.
            var stackLineDate = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 6 };
            stackLineDate.Children.Add(lblFechaProg);
            stackLineDate.Children.Add(Reprogram);
            // Shares row 3 with lblCityState, whose text is always empty.
            grid.Children.Add(lblFechaVis, 0, 3);
            grid.Children.Add(stackLineDate, 0, 4);

            // This holds a FormattedString built below instead of plain text, so the text here is
            // cleared and only the spans supply content.
            var lblDescript = new Label
            {
                FontSize = 13,
                Text = "",
                Margin = 0,
                TextColor = KangarooGray,
                LineBreakMode = LineBreakMode.WordWrap,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalOptions = LayoutOptions.Start
            };
            grid.Children.Add(lblDescript, 0, 5);
            // The three spans render as "Type1 / Type2", with only the first part bold. For
            // example, values "A" and "B" show as "A / B", and with empty types only " / "
            // remains.
            var lblType = new Span
            {
                FontSize = 13,
                FontAttributes = FontAttributes.Bold
            };
            lblType.SetBinding(Span.TextProperty, "Type1");

            var lblType2 = new Span { Text = " / " };
            var lblType3 = new Span();
            lblType3.SetBinding(Span.TextProperty, "Type2");
            lblDescript.FormattedText = new FormattedString
            {
                Spans =
                {
                    lblType,lblType2,lblType3,
                }
            };


            // Large 30-point text aligned to the top and right edge of the narrow right column.
            var lblCategory = new Label
            {
                Text = "",
                FontSize = 30,
                TextColor = KangarooGray,
                VerticalOptions = LayoutOptions.Start,
                VerticalTextAlignment = TextAlignment.Start,
                HorizontalTextAlignment = TextAlignment.End
            };
            lblCategory.SetBinding(Label.TextProperty, "Category");

            grid.Children.Add(lblCategory, 1, 0);
            // The span is set after adding, so the category covers rows 0 and 1 of column 1
            // instead of only row 0.
            Grid.SetRowSpan(lblCategory, 2);

            var lblVAP = new Label
            {
                Text = "VAP",
                FontSize = 15,
                HorizontalTextAlignment = TextAlignment.End,
                FontAttributes = FontAttributes.Bold,
                TextColor = KangarooColor1
            };
            var lblExpress = new Label
            {
                Text = "Express",
                FontSize = 15,
                HorizontalTextAlignment = TextAlignment.End,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.WordWrap,
                TextColor = KangarooColor4
            };

            var lblCC = new Label
            {
                Text = "CC",
                FontSize = 15,
                HorizontalTextAlignment = TextAlignment.End,
                FontAttributes = FontAttributes.Bold,
                TextColor = KangarooColor3
            };
            // Right-aligned call-goal text; it and lblSentVirtual stack vertically in calllayot.
            var lblCallGoal = new Label
            {
                FontSize = 13,
                TextColor = KangarooGray,
                HorizontalTextAlignment = TextAlignment.End,
            };
            lblCallGoal.SetBinding(Label.TextProperty, "CallGoalDescription");
            // The stack is aligned to the end both ways, so its contents hug the bottom-right of
            // the cells it covers.
            var calllayot = new StackLayout
            {
                Spacing = 2,
                HorizontalOptions = LayoutOptions.End,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.End,
            };
            var lblSentVirtual = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                FontSize = 12
            };
            // The item drives visibility, text and text color of this label. ColorLbl must resolve
            // to a value the Color property accepts for the color to apply.
            lblSentVirtual.SetBinding(IsVisibleProperty, "SeeLbl");
            lblSentVirtual.SetBinding(Label.TextProperty, "TextLbl");
            lblSentVirtual.SetBinding(Label.TextColorProperty, "ColorLbl");
            calllayot.Children.Add(lblCallGoal);
            calllayot.Children.Add(lblSentVirtual);
            // This overload takes left, right, top and bottom as exclusive bounds. Columns 1 to 2
            // and rows 3 to 5 therefore place the stack in column 1 across rows 3 and 4.
            grid.Children.Add(calllayot, 1, 2, 3, 5);

            lblVAP.SetBinding(IsVisibleProperty, "VapEvent");
            lblExpress.SetBinding(IsVisibleProperty, "ExpressEvent");
            lblCC.SetBinding(IsVisibleProperty, "ContactEvent");
            // lblCC sits at (1,3), inside the rows the call stack already covers, so both occupy
            // the bottom-right area of those rows together.
            grid.Children.Add(lblCC, 1, 3);

            // Status badges are built as Buttons on iOS and as Labels wrapped in Syncfusion
            // SfBorder on other platforms. Every badge ends up in cell (1,5), and the item's
            // visibility flags decide which are drawn.
            if (Device.RuntimePlatform == Device.iOS)
            {
                // The button text is replaced by StatusDescription once bound. Its fixed 65×21
                // size keeps every badge the same footprint in the shared cell.
                var btnPendiente = new Button
                {
                    Text = "Estatus",
                    FontSize = 12,
                    CornerRadius = 10,
                    BackgroundColor = KangarooColor2,
                    BorderColor = KangarooColor2,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 65,
                    HeightRequest = 21
                };
                // The same StatusDescription feeds both the pending and attended badges. Only
                // background color and the visibility flag tell them apart.
                btnPendiente.SetBinding(Button.TextProperty, "StatusDescription");
                btnPendiente.SetBinding(IsVisibleProperty, "PendientEvent");

                var btnAtendida = new Button
                {
                    Text = "Estatus",
                    FontSize = 12,
                    CornerRadius = 10,
                    BackgroundColor = KangarooColor0,
                    BorderColor = KangarooColor0,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 65,
                    HeightRequest = 21
                };
                btnAtendida.SetBinding(Button.TextProperty, "StatusDescription");
                btnAtendida.SetBinding(IsVisibleProperty, "RegisteredEvent");

                var btnNoVisitada = new Button
                {
                    Text = "N.Vis",
                    FontSize = 12,
                    CornerRadius = 10,
                    BackgroundColor = KangarooColor3,
                    BorderColor = KangarooColor3,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 65,
                    HeightRequest = 21
                };
                // Shows fixed text and has no text binding, unlike the two status badges above.
                btnNoVisitada.SetBinding(IsVisibleProperty, "NVisEvent");

                var btnPendiente_Tierra = new Button
                {
                    Text = "Reagen.",
                    FontSize = 12,
                    CornerRadius = 10,
                    BackgroundColor = KangarooBaseColor2,
                    BorderColor = KangarooBaseColor2,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 65,
                    HeightRequest = 21
                };
                btnPendiente_Tierra.SetBinding(IsVisibleProperty, "PendientReprogramEvent");

                var btnEnProceso = new Button
                {
                    Text = "Proceso",
                    FontSize = 12,
                    CornerRadius = 10,
                    BackgroundColor = KangarooColor4,
                    BorderColor = KangarooColor4,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 65,
                    HeightRequest = 21
                };
                btnEnProceso.SetBinding(IsVisibleProperty, "ProgressEvent");
                var btnVirtual = new Button
                {
                    Text = "Virtual",
                    FontSize = 12,
                    CornerRadius = 10,
                    BackgroundColor = Color.Black,
                    BorderColor = Color.Black,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 65,
                    HeightRequest = 21
                };
                btnVirtual.SetBinding(IsVisibleProperty, "VirtualCallEventAndPendient");
                // All six buttons are stacked in the same cell. Grid draws later children above
                // earlier ones, so if several flags are true at once, the last one added here is
                // on top.
                grid.Children.Add(btnPendiente, 1, 5);
                grid.Children.Add(btnAtendida, 1, 5);
                grid.Children.Add(btnNoVisitada, 1, 5);
                grid.Children.Add(btnVirtual, 1, 5);
                grid.Children.Add(btnPendiente_Tierra, 1, 5);
                grid.Children.Add(btnEnProceso, 1, 5);
            }
            else
            {
                // On non-iOS platforms the badge is a white Label. The rounded colored background
                // comes from the SfBorder around it, so color and visibility bindings go on the
                // border while text bindings go on the inner Label.
                var btnPendiente = new Label
                {
                    Text = "Estatus",
                    FontSize = 12,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 65,
                    HeightRequest = 20
                };
                // The border's 65×20 size matches its inner label, and its 10-unit corner radius
                // gives the badge its pill shape.
                var fBtnPendiente = new SfBorder
                {
                    CornerRadius = 10,
                    BorderColor = KangarooColor2,
                    WidthRequest = 65,
                    HeightRequest = 20,
                    BackgroundColor = KangarooColor2,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    Content = btnPendiente
                };
                btnPendiente.SetBinding(Label.TextProperty, "StatusDescription");
                // Visibility is bound on the border instead of the label, so hiding it removes
                // both the background and the text.
                fBtnPendiente.SetBinding(IsVisibleProperty, "PendientEvent");
                grid.Children.Add(fBtnPendiente, 1, 5);

                var btnAtendida = new Label
                {
                    Text = "Estatus",
                    FontSize = 12,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 65,
                    HeightRequest = 20
                };
                var fBtnAtendida = new SfBorder
                {
                    CornerRadius = 10,
                    BorderColor = KangarooColor0,
                    WidthRequest = 65,
                    HeightRequest = 20,
                    BackgroundColor = KangarooColor0
,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    Content = btnAtendida
                };
                // Same text source as the pending badge, but with KangarooColor0 and shown when
                // the item is RegisteredEvent.
                btnAtendida.SetBinding(Label.TextProperty, "StatusDescription");
                fBtnAtendida.SetBinding(IsVisibleProperty, "RegisteredEvent");
                grid.Children.Add(fBtnAtendida, 1, 5);

                var btnNoVisitada = new Label
                {
                    Text = "N.Vis",
                    FontSize = 12,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 65,
                    HeightRequest = 20
                };
                var fBtnNoVisitada = new SfBorder
                {
                    CornerRadius = 10,
                    BorderColor = KangarooColor3,
                    WidthRequest = 65,
                    HeightRequest = 20,
                    BackgroundColor = KangarooColor3,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    Content = btnNoVisitada
                };
                fBtnNoVisitada.SetBinding(IsVisibleProperty, "NVisEvent");
                grid.Children.Add(fBtnNoVisitada, 1, 5);
                // Shown only when VirtualCallEventAndPendient is true, on a black background.
                var btnVirtual = new Label
                {
                    Text = "Virtual",
                    FontSize = 12,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 65,
                    HeightRequest = 20
                };
                var fBtnVirtual = new SfBorder
                {
                    CornerRadius = 10,
                    BorderColor = Color.Black,
                    WidthRequest = 65,
                    HeightRequest = 20,
                    BackgroundColor = Color.Black,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    Content = btnVirtual
                };
                fBtnVirtual.SetBinding(IsVisibleProperty, "VirtualCallEventAndPendient");
                grid.Children.Add(fBtnVirtual, 1, 5);

                // Fixed "Reagen." text on KangarooBaseColor2, controlled by
                // PendientReprogramEvent.
                var btnPendiente_Tierra = new Label
                {
                    Text = "Reagen.",
                    FontSize = 12,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 65,
                    HeightRequest = 20
                };
                var fBtnPendiente_Tierra = new SfBorder
                {
                    CornerRadius = 10,
                    BorderColor = KangarooBaseColor2,
                    WidthRequest = 65,
                    HeightRequest = 20,
                    BackgroundColor = KangarooBaseColor2,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    Content = btnPendiente_Tierra
                };
                fBtnPendiente_Tierra.SetBinding(IsVisibleProperty, "PendientReprogramEvent");
                grid.Children.Add(fBtnPendiente_Tierra, 1, 5);

                // Fixed "Proceso" text on KangarooColor4, controlled by ProgressEvent; its colors
                // match the iOS button built for the same flag.
                var btnEnProceso = new Label
                {
                    Text = "Proceso",
                    FontSize = 12,
                    TextColor = Color.White,
                    HorizontalOptions = LayoutOptions.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 65,
                    HeightRequest = 20
                };
                var fBtnEnProceso = new SfBorder
                {
                    CornerRadius = 10,
                    BorderColor = KangarooColor4,
                    WidthRequest = 65,
                    HeightRequest = 20,
                    BackgroundColor = KangarooColor4,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center,
                    Content = btnEnProceso
                };
                fBtnEnProceso.SetBinding(IsVisibleProperty, "ProgressEvent");
                grid.Children.Add(fBtnEnProceso, 1, 5);
            }

            // Built after the platform branch, so every platform gets these last two badges as
            // bordered Labels, iOS included. Because they are added last, they are drawn above any
            // platform-specific badge that is also visible.
            var btnClosed = new Label
            {
                Text = "Cerrada",
                FontSize = 12,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 65,
                HeightRequest = 20
            };
            var fBtnClosed = new SfBorder
            {
                CornerRadius = 10,
                BorderColor = KangarooBaseColor1,
                WidthRequest = 65,
                HeightRequest = 20,
                BackgroundColor = KangarooBaseColor1,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Content = btnClosed
            };
            // Shown when ClosedEvent is true, with the same size and shape as the other badges in
            // cell (1,5).
            fBtnClosed.SetBinding(IsVisibleProperty, "ClosedEvent");
            grid.Children.Add(fBtnClosed, 1, 5);

            var btnVirtuCall = new Label
            {
                Text = "Virt.Real.",
                FontSize = 12,
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 65,
                HeightRequest = 20
            };
            var fBtnVirtuCall = new SfBorder
            {
                CornerRadius = 10,
                BorderColor = KangarooColor9,
                WidthRequest = 65,
                HeightRequest = 20,
                BackgroundColor = KangarooColor9,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Content = btnVirtuCall
            };
            // Shown when VirtuCallFinishedEvent is true. As the last badge added, it is drawn on
            // top of every other badge in the cell.
            fBtnVirtuCall.SetBinding(IsVisibleProperty, "VirtuCallFinishedEvent");
            grid.Children.Add(fBtnVirtuCall, 1, 5);
            // A one-unit-high, slightly transparent line with 10 units of space above it,
            // separating this row from the next item.
            var sep = new BoxView
            {
                Margin = new Thickness(0, 10, 0, 0),
                HeightRequest = 1,
                Opacity = 0.75,
                BackgroundColor = Color.FromHex("#CECECE")
            };
            grid.Children.Add(sep, 0, 6);
            // Spanning both columns lets the separator run under the full width of the cell
            // instead of only the 0.8-star column.
            Grid.SetColumnSpan(sep, 2);
            // The background color is not read directly from the item. CustomerCellConverter turns
            // the item's ActiveMode value into the color, so changing how modes map to colors
            // happens in the converter.
            grid.SetBinding(BackgroundColorProperty, new Binding("ActiveMode", converter: new CustomerCellConverter()));
            // Assigning the grid as the cell's View is what makes the tree appear in the list;
            // everything built above is unused until this line runs.
            View = grid;
        }

    }
}
