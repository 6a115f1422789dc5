/*
 * Builds a list row with the same 7:3 two-column layout as the client cell, but it binds
 * Spanish-named properties of the row item. The right column ends with a status button instead of
 * a status image line. Row values resolve against the item the ListView sets as BindingContext.
 * The button's command resolves against the EventList2Page ancestor, so the cell only gets a
 * command when it is shown inside that page. Controls are created per cell instance in the
 * constructor and assigned to View.
 */
using Xamarin.Forms;
namespace DrameVik.Views.Templates
{
    public class CustomCellMedical : ViewCell
    {
        public CustomCellMedical()
        {
            // One star row and columns weighted 7 and 3. For example, 100 units of free width give
            // 70 to the left stack and 30 to the right.
            var grid = new Grid()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowDefinitions =
                {
                    new RowDefinition{ Height = new GridLength(1, GridUnitType.Star)}
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition{ Width = new GridLength(7, GridUnitType.Star)} ,
                    new ColumnDefinition{ Width = new GridLength(3, GridUnitType.Star)}
                }
            };

            var stack = new StackLayout()
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            var LabelIcon_empresa = new Label()
            {
                Text = "Nombre",
                FontSize = 22,
                FontAttributes = FontAttributes.Bold
            };

            // These bounds are read only by an AbsoluteLayout parent. Inside this StackLayout the
            // stack decides the label's place and size.
            AbsoluteLayout.SetLayoutBounds(LabelIcon_empresa, new Rectangle(.25, .25, 400, 40));
            // The paths here are Spanish names (Nombre, Direccion1, Tipo, Categoria). Items shaped
            // for the client cell's Name/LineAddress1/Type properties would leave these labels
            // showing their placeholders.
            LabelIcon_empresa.SetBinding(Label.TextProperty, new Binding("Nombre"));

            var LabelIcon_direccion1 = new Label()
            {
                Text = "Direccion1",
                FontSize = 18,
                TextColor = Color.Gray
            };

            AbsoluteLayout.SetLayoutBounds(LabelIcon_direccion1, new Rectangle(.25, .25, 400, 40));
            LabelIcon_direccion1.SetBinding(Label.TextProperty, new Binding("Direccion1"));

            var LabelIcon_direccion2 = new Label()
            {
                Text = "Direccion2",
                FontSize = 18,
                TextColor = Color.Gray
            };

            AbsoluteLayout.SetLayoutBounds(LabelIcon_direccion2, new Rectangle(.25, .25, 400, 40));
            LabelIcon_direccion2.SetBinding(Label.TextProperty, new Binding("Direccion2"));

            var Labelcomentarios = new Label()
            {
                Text = "Comentarios",
                FontSize = 16,
                TextColor = Color.Gray
            };

            AbsoluteLayout.SetLayoutBounds(Labelcomentarios, new Rectangle(.25, .25, 400, 40));
            Labelcomentarios.SetBinding(Label.TextProperty, new Binding("Comentarios"));

            var LabelPrecio = new Label()
            {
                Text = "FechaHora",
                FontSize = 16,
                TextColor = Color.Gray
            };

            AbsoluteLayout.SetLayoutBounds(LabelPrecio, new Rectangle(.25, .25, 400, 40));
            LabelPrecio.SetBinding(Label.TextProperty, new Binding("FechaHora"));

            var LabelTipo = new Label()
            {
                Text = "Tipo",
                FontSize = 16,
                TextColor = Color.LightGray
            };

            AbsoluteLayout.SetLayoutBounds(LabelTipo, new Rectangle(.25, .25, 400, 40));
            LabelTipo.SetBinding(Label.TextProperty, new Binding("Tipo"));


            // Add order gives the left column, top to bottom: Nombre, Direccion1, Direccion2,
            // Comentarios, FechaHora, Tipo.
            stack.Children.Add(LabelIcon_empresa);
            stack.Children.Add(LabelIcon_direccion1);
            stack.Children.Add(LabelIcon_direccion2);
            stack.Children.Add(Labelcomentarios);
            stack.Children.Add(LabelPrecio);
            stack.Children.Add(LabelTipo);

            grid.Children.Add(stack, 0, 0);


            StackLayout stack2 = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.End
            };

            // The category label goes straight into the right stack, with no image beside it.
            var LabelCategoria = new Label()
            {
                Text = "Categoria",
                FontSize = 42,
                TextColor = Color.Gray,
                HorizontalOptions = LayoutOptions.End
            };


            AbsoluteLayout.SetLayoutBounds(LabelCategoria, new Rectangle(.25, .25, 400, 40));
            LabelCategoria.SetBinding(Label.TextProperty, new Binding("Categoria"));

            // This spacer and the next three hold one space and no binding. Each reserves a
            // 12-point line above the status button.
            var LabelSecuencia = new Label()
            {
                Text = " ",
                FontSize = 12,
            };

            AbsoluteLayout.SetLayoutBounds(LabelSecuencia, new Rectangle(.25, .25, 400, 40));

            var LabelDistancia = new Label()
            {
                Text = " ",
                FontSize = 12
            };

            AbsoluteLayout.SetLayoutBounds(LabelDistancia, new Rectangle(.25, .25, 400, 40));

            var LabelTiempo = new Label()
            {
                Text = " ",
                FontSize = 12
            };

            AbsoluteLayout.SetLayoutBounds(LabelDistancia, new Rectangle(.25, .25, 400, 40));

            var LabelExito = new Label()
            {
                Text = " ",
                FontSize = 12
            };

            AbsoluteLayout.SetLayoutBounds(LabelDistancia, new Rectangle(.25, .25, 400, 40));

            Frame frame = new Frame
            {
                CornerRadius = 20,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                BackgroundColor = Color.SkyBlue,
                HeightRequest = 5,
            };

            var label_estatus_row = new Label()
            {
                FontSize = 15,
                Text = "Estatus",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                TextColor = Color.SteelBlue,
            };

            AbsoluteLayout.SetLayoutBounds(label_estatus_row, new Rectangle(.25, .25, 400, 40));
            label_estatus_row.SetBinding(Label.TextProperty, new Binding("Estatus"));

            // FromHex reads the six digits as RRGGBB. Giving the border the same colour as the
            // background makes the border blend in. The 65 by 20 request keeps the button compact
            // at the right and bottom of its column.
            var button_estatus_row = new Button()
            {
                FontSize = 12,
                Text = "Estatus",
                CornerRadius = 10,
                BackgroundColor = Color.FromHex("3D89E5"),
                BorderColor = Color.FromHex("3D89E5"),
                TextColor = Color.White,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                WidthRequest = 65,
                HeightRequest = 20,
            };

            // The caption is the row's Estatus value, so each row's button shows that row's
            // status.
            button_estatus_row.SetBinding(Button.TextProperty, new Binding("Estatus"));
            // This path resolves against the enclosing EventList2Page, not the row item, so
            // the command comes from that page's BindingContext. No CommandParameter is set, so
            // the command receives null and cannot tell which row was tapped.
            button_estatus_row.SetBinding(Button.CommandProperty, new Binding("BindingContext.TapCommand_img_sortby", source: new RelativeBindingSource(RelativeBindingSourceMode.FindAncestor, typeof(EventList2Page))));

            // Right column, top to bottom: category, four spacers, status button.
            stack2.Children.Add(LabelCategoria);
            stack2.Children.Add(LabelSecuencia);
            stack2.Children.Add(LabelDistancia);
            stack2.Children.Add(LabelTiempo);
            stack2.Children.Add(LabelExito);
            stack2.Children.Add(button_estatus_row);

            // The right stack goes in column 1, the 3-weighted share of the outer grid.
            grid.Children.Add(stack2, 1, 0);

            // The grid becomes the cell's content. Each new cell instance builds its own copy of
            // this tree.
            View = grid;


        }
    }




}
