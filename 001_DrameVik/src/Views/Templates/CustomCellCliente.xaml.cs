/*
 * Builds, in code, a list row for a client-like item. The row is a two-column grid. The wider left
 * column stacks six labels: name, two address lines, comments, date-time and type. The narrower
 * right column stacks a category line with an image, four blank spacer labels and a status line
 * with a bound image. Every shown value comes from a Binding path on the row item, which the
 * hosting ListView assigns as the cell's BindingContext. The whole control tree is built in the
 * constructor and handed to the cell through View, so each cell instance owns its own controls.
 */
using Xamarin.Forms;
namespace DrameVik.Views.Templates
{
    /// <summary>
    /// Marked obsolete, so any code that references this type gets a build warning carrying this
    /// message.
    /// </summary>
    [System.Obsolete("Solo sirve para la demo")]
    public class CustomCellCliente : ViewCell
    {
        public CustomCellCliente()
        {
            // One star row fills the cell height, and two star columns are weighted 7 and 3. Star
            // widths are shares of the width left after column spacing, so 100 units of free width
            // give 70 to the left stack and 30 to the right one.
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

            // Left column content. Spacing 0 packs the labels with no gap, and they appear top to
            // bottom in the order they are added further down.
            var stack = new StackLayout()
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            // The literal Text is only a placeholder until the binding below supplies the item's
            // value.
            var LabelIcon_empresa = new Label()
            {
                Text = "Nombre",
                FontSize = 22,
                FontAttributes = FontAttributes.Bold
            };

            // LayoutBounds is an attached property read only by an AbsoluteLayout parent. Under
            // this StackLayout the label is placed and sized by the stack instead. The Rectangle
            // is x, y, width and height (0.25, 0.25, 400, 40), in absolute units because no
            // proportional flags are set.
            AbsoluteLayout.SetLayoutBounds(LabelIcon_empresa, new Rectangle(.25, .25, 400, 40));
            // The path is looked up by name on the row item at run time. Renaming the item's
            // property means changing this string, since nothing checks it at build time.
            LabelIcon_empresa.SetBinding(Label.TextProperty, new Binding("Name"));

            var LabelIcon_direccion1 = new Label()
            {
                Text = "Direccion1",
                FontSize = 18,
                TextColor = Color.Gray
            };

            AbsoluteLayout.SetLayoutBounds(LabelIcon_direccion1, new Rectangle(.25, .25, 400, 40));
            LabelIcon_direccion1.SetBinding(Label.TextProperty, new Binding("LineAddress1"));

            var LabelIcon_direccion2 = new Label()
            {
                Text = "Direccion2",
                FontSize = 18,
                TextColor = Color.Gray
            };

            AbsoluteLayout.SetLayoutBounds(LabelIcon_direccion2, new Rectangle(.25, .25, 400, 40));
            LabelIcon_direccion2.SetBinding(Label.TextProperty, new Binding("LineAddress2"));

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
            LabelTipo.SetBinding(Label.TextProperty, new Binding("Type"));


            // Add order sets the vertical order: name, both address lines, comments, FechaHora,
            // then Type.
            stack.Children.Add(LabelIcon_empresa);
            stack.Children.Add(LabelIcon_direccion1);
            stack.Children.Add(LabelIcon_direccion2);
            stack.Children.Add(Labelcomentarios);
            stack.Children.Add(LabelPrecio);
            stack.Children.Add(LabelTipo);

            // Children.Add(view, left, top) places the stack in column 0, row 0.
            grid.Children.Add(stack, 0, 0);


            // LayoutOptions.End keeps this stack at its natural width and pushes it against the
            // right edge of the 30% column instead of stretching it.
            StackLayout stack2 = new StackLayout
            {
                Spacing = 0,
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.End
            };

            // At FontSize 42 the category is the largest text in the row, and its room is limited
            // by the inner grid column it is placed in below.
            var LabelCategoria = new Label()
            {
                Text = "Categoria",
                FontSize = 42,
                TextColor = Color.Gray,
                HorizontalOptions = LayoutOptions.End
            };


            AbsoluteLayout.SetLayoutBounds(LabelCategoria, new Rectangle(.25, .25, 400, 40));
            LabelCategoria.SetBinding(Label.TextProperty, new Binding("Category"));

            // Star weights are relative, so .7 and .3 split this grid's width 70:30, the same as 7
            // and 3 would.
            Grid gridHorizontalCategoria = new Grid
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                RowDefinitions =
                {
                    new RowDefinition{ Height = new GridLength(1, GridUnitType.Star)}
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition{ Width = new GridLength(.7, GridUnitType.Star)} ,
                    new ColumnDefinition{ Width = new GridLength(.3, GridUnitType.Star) }
                }
            };

            Image image = new Image
            {
                HorizontalOptions = LayoutOptions.End,
                Source = ""
            };

            // The image goes in the wider column 0 and the category label in column 1, so the text
            // sits to the right of the image.
            gridHorizontalCategoria.Children.Add(image, 0, 0);
            gridHorizontalCategoria.Children.Add(LabelCategoria, 1, 0);

            // This label and the next three hold a single space and have no binding. Each still
            // takes one line of 12-point height, which pushes the status line further down the
            // column.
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

            // The status line puts the text in a .3 share and the image in a .7 share of the
            // width.
            Grid gridEstatus = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition{ Height = new GridLength(1, GridUnitType.Star)}
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition
                    {
                        Width = new GridLength(.3, GridUnitType.Star),
                    } ,
                    new ColumnDefinition
                    {
                        Width = new GridLength(.7, GridUnitType.Star)
                    }
                }
            };

            var image_estrarearow = new Image();
            // The image Source is bound to Estrellas on the row item, so the picture changes with
            // each row's value.
            image_estrarearow.SetBinding(Image.SourceProperty, new Binding("Estrellas"));

            var label_estatus_row = new Label()
            {
                FontSize = 15,
                Text = "Estatus",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End,
                TextColor = Color.SteelBlue,
            };

            label_estatus_row.SetBinding(Label.TextProperty, new Binding("Estatus"));

            // The text goes in column 0 and the image in column 1, the reverse of the category
            // line's image-then-text order.
            gridEstatus.Children.Add(label_estatus_row, 0, 0);
            gridEstatus.Children.Add(image_estrarearow, 1, 0);

            // Right column, top to bottom: category line, four spacers, status line.
            stack2.Children.Add(gridHorizontalCategoria);
            stack2.Children.Add(LabelSecuencia);
            stack2.Children.Add(LabelDistancia);
            stack2.Children.Add(LabelTiempo);
            stack2.Children.Add(LabelExito);
            stack2.Children.Add(gridEstatus);

            // The right stack goes in column 1, the 3-weighted share of the outer grid.
            grid.Children.Add(stack2, 1, 0);

            // Assigning View is what makes the grid the cell's visible content. Without it the
            // cell has nothing to show.
            View = grid;


        }
    }


}
