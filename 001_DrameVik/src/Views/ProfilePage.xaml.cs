/*
 * Builds a user profile screen entirely in code: a custom navigation title with a back image, a
 * header with a rounded photo, name and territory, a scrolling stack with cycle details and
 * editable contact fields, and a save button. No layout comes from XAML. Every displayed value and
 * every action comes from data bindings by property path, such as Employee.*, EmployeePhoto,
 * CloseCommand, NewCommand2 and SaveCommand. The constructor sets no BindingContext, so these
 * paths resolve only against whatever context the page receives. The constructor also changes the
 * navigation bar colour on the application's main page reference, which is state shared beyond
 * this page.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using DrameVik.Models;
using DrameVik.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace DrameVik.Views
{
    /// <summary>
    /// Profile page whose whole visual tree is created in the constructor and assigned to Content
    /// as one ScrollView.
    /// </summary>
    public class ProfilePage : BaseContentPage
    {
        /// <summary>
        /// The only control kept as a field; every other control is a local that stays reachable
        /// only through the visual tree.
        /// </summary>
        CachedImage img_cabecera;

        /// <summary>
        /// Builds the title view first, then the header, the detail stack and the save button, then
        /// wraps the outer grid in a ScrollView as the page content.
        /// </summary>
        public ProfilePage()
        {
            ((App)Xamarin.Forms.Application.Current).MainPageReference.BarBackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources["BackgroudHomeColor"];

            // The system back arrow is hidden because the title view below supplies its own back
            // image wired to CloseCommand.
            NavigationPage.SetHasBackButton(this, false);

            var sl_butons = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 5, 0),
                HeightRequest = 80,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };

            // Star widths split the bar 20/60/20; on a 400-point-wide bar that gives 80, 240 and
            // 80 points.
            var grid_buttons_top = new Grid()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) },
                }
            };

            var img_back = new CachedImage()
            {
                Source = "back.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                Aspect = Aspect.AspectFill,
                WidthRequest = 25,
                HeightRequest = 25

            };

            var TapUsr = new TapGestureRecognizer();
            img_back.GestureRecognizers.Add(TapUsr);
            // Tapping the back image runs CloseCommand, resolved against the binding context that
            // the recognizer inherits from the image.
            TapUsr.SetBinding(TapGestureRecognizer.CommandProperty, "CloseCommand");

            var lbl_title_home = new Label()
            {
                Text = "Ciclo / Perfil Usuario",
                FontAttributes = FontAttributes.Bold,
                FontSize = KangarooTitleFontSize,
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalOptions = LayoutOptions.Start

            };

            // Children.Add(view, column, row) puts the title in the wide middle column and the
            // back image in the left one; the right column stays empty.
            grid_buttons_top.Children.Add(lbl_title_home, 1, 0);
            grid_buttons_top.Children.Add(img_back, 0, 0);

            sl_butons.Children.Add(grid_buttons_top);

            // Replaces the navigation bar's title area with the custom stack, so the bar colour
            // set above shows behind it.
            NavigationPage.SetTitleView(this, sl_butons);

            // One fixed 85-point row holds the photo in the left 30% column and the name block in
            // the right 70% column.
            var mainGridContent = new Grid()
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                Margin = new Thickness(10, 10, 10, 10),
                ColumnSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(85, GridUnitType.Absolute) },

                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(.3, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(.7, GridUnitType.Star) },
                }
            };

            img_cabecera = new CachedImage()
            {

                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 90,
                HeightRequest = 90,

            };
            // FFImageLoading crops to a 10:10 (square) ratio, rounds with radius 120 and draws a
            // 1-unit border in colour #FEFEFE.
            img_cabecera.Transformations.Add(new RoundedTransformation(120, 10, 10, 1, "#FEFEFE"));

            // The photo source comes only from EmployeePhoto; no Source is set here, so nothing
            // shows until that property has a value.
            img_cabecera.SetBinding(CachedImage.SourceProperty, "EmployeePhoto");

            var TapUsr2 = new TapGestureRecognizer();
            img_cabecera.GestureRecognizers.Add(TapUsr2);
            // Tapping the photo runs NewCommand2 from the binding context.
            TapUsr2.SetBinding(TapGestureRecognizer.CommandProperty, "NewCommand2");
            mainGridContent.Children.Add(img_cabecera, 0, 0);



            var sl_right = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(10, 0, 0, 0),
                Spacing = 0,
            };

            var lbl_NameUsr = new Label()
            {
                Text = "Nombre Apellido Ejemplo",
                FontSize = 20,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
            };
            // The literal Text sits in the constructor only as sample wording; the binding to
            // Employee.FullName sets what is displayed.
            lbl_NameUsr.SetBinding(Label.TextProperty, "Employee.FullName");

            var lb3 = new Label()
            {
                Text = " ",
                TextColor = Color.Gray,
                FontSize = 17,

            };

            var lb5 = new Label()
            {
                Text = "All103",
                FontSize = 16,
                TextColor = Color.FromHex("#13BFE8"),
                FontAttributes = FontAttributes.Bold
            };
            lb5.SetBinding(Label.TextProperty, "Employee.TerritoryDesc");

            var lb7 = new Label()
            {
                Text = "201711 (30.oct.2017/23.nov.17)",
                TextColor = Color.Black,
                FontSize = 16,

            };
            lb7.SetBinding(Label.TextProperty, "Employee.CycleD");


            // Only the name and territory labels go into the header stack, in that top-to-bottom
            // order.
            sl_right.Children.Add(lbl_NameUsr);
            sl_right.Children.Add(lb5);
            mainGridContent.Children.Add(sl_right, 1, 0);

            // Outer layout: row 0 for the header, row 1 for the detail stack and row 2 for the
            // save button, in star proportions 0.2, 0.8 and 0.1, with both columns spanned by
            // every child.
            var grid_list_Data = new Grid()
            {

                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 10, 0),
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(.2, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(.8, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(.1, GridUnitType.Star) },


                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(.3, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(.7, GridUnitType.Star) },
                }
            };
            // Add(view, left, right, top, bottom) uses exclusive ends, so the header covers
            // columns 0 to 1 and row 0 only.
            grid_list_Data.Children.Add(mainGridContent, 0, 2, 0, 1);


            //initializations
            var lbl_dat_uso = new Label()
            {
                Text = "Datos de Usuario",
                FontSize = 21,
                TextColor = Color.FromHex("3E8AE8"),
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(0, 10, 0, 10)
            };
            var lbl_fuerza = new Label()
            {
                Text = "Fuerza:",
                TextColor = Color.Black,
                FontSize = 17
            };
            var lbl_fuerza1 = new Label()
            {
                Text = "Mochetes",
                FontSize = 18,
                TextColor = Color.Gray,
                Margin = new Thickness(0, 0, 0, 0)
            };
            // Read-only label; a Label binding only reads Employee.SFdesc.
            lbl_fuerza1.SetBinding(Label.TextProperty, "Employee.SFdesc");

            var lbl_alias = new Label()
            {
                Text = "Alias (Opcional):",
                TextColor = Color.Black,
                FontSize = 17
            };
            var lbl_alias1 = new Label()
            {
                Text = "Mochetes",
                FontSize = 18,
                TextColor = Color.Black,
                Margin = new Thickness(0, 0, 0, 0)
            };
            lbl_alias1.SetBinding(Label.TextProperty, "Employee.Alias");

            var lbl_EmailComp = new Label()
            {
                Text = "Email Compañía:",
                TextColor = Color.Black,
                FontSize = 17
            };
            var lbl_EmailComp1 = new Label()
            {
                Text = "usuario@empresa.example",
                FontSize = 18,
                TextColor = Color.FromHex("3E8AE8"),
                Margin = new Thickness(0, 0, 0, 10)
            };
            lbl_EmailComp1.SetBinding(Label.TextProperty, "Employee.Email1");

            var lbl_EmailPers = new Label()
            {
                Text = "Email Personal (Opcional):",
                TextColor = Color.Black,
                FontSize = 17
            };

            var lbl_EmailPers1 = new Label()
            {
                Text = "usuario@correo.example",
                FontSize = 18,
                TextColor = Color.FromHex("3E8AE8"),
                Margin = new Thickness(0, 0, 0, 10)
            };
            lbl_EmailPers1.SetBinding(Label.TextProperty, "Employee.Email2");

            var lbl_PhonelComp = new Label()
            {
                Text = "Teléfono Compañía:",
                TextColor = Color.Black,
                FontSize = 17
            };

            var lbl_PhonelComp1 = new Label()
            {
                Text = "(00)00000000",
                FontSize = 18,
                TextColor = Color.Gray,
                Margin = new Thickness(0, 0, 0, 10)
            };

            // MaxLength caps typed input at 19 characters; the other entries allow 20 and 50.
            var lbl_PhonelComp2 = new KEntry()
            {
                MaxLength = 19,
                Placeholder = "---",
                FontSize = 18,
                Margin = new Thickness(0, 0, 0, 5)
            };
            // A dynamic resource rather than a static lookup, so the entry picks up a new
            // "labelCustomerField" style if that resource is replaced later.
            lbl_PhonelComp2.SetDynamicResource(Entry.StyleProperty, "labelCustomerField");
            // Entry.Text binds two-way by default, so edits are written back into Employee.Phone2
            // for SaveCommand to act on.
            lbl_PhonelComp2.SetBinding(Entry.TextProperty, "Employee.Phone2");



            var lbl_PhonelPers = new Label()
            {
                Text = "Teléfono Personal (Opcional):",
                TextColor = Color.Black,
                FontSize = 17
            };
            // Vertical stack holding the cycle section and then the user data section, with 2
            // points between children.
            var mainGridContent2 = new StackLayout()
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(10, 5, 0, 0),
                Spacing = 2,
                VerticalOptions = LayoutOptions.Start
            };

            var lbl_PhonelPers2 = new KEntry()
            {
                MaxLength = 20,
                Placeholder = "---",
                FontSize = 18,
                Margin = new Thickness(0, 0, 0, 10)
            };
            lbl_PhonelPers2.SetDynamicResource(Entry.StyleProperty, "labelCustomerField");
            // Also two-way, so typing here updates Employee.Alias.
            lbl_PhonelPers2.SetBinding(Entry.TextProperty, "Employee.Alias");

            var lbl_EmailPers2 = new KEntry()
            {
                MaxLength = 50,
                Placeholder = "---",
                FontSize = 18,
                Margin = new Thickness(0, 0, 0, 10)
            };
            lbl_EmailPers2.SetDynamicResource(Entry.StyleProperty, "labelCustomerField");
            lbl_EmailPers2.SetBinding(Entry.TextProperty, "Employee.Email2");

            var lbl_dat_ciclo = new Label()
            {
                Text = "Datos del Ciclo",
                FontSize = 21,
                TextColor = Color.FromHex("3E8AE8"),
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(0, 0, 0, 10),

            };

            var lbl_cicleno = new Label();
            // Each cycle line is one Label with two spans: a black caption followed by a gray
            // value bound to Employee, with "____" as its literal text.
            var lbl_cicleno2 = new Span
            {
                Text = "____",
                TextColor = Color.Gray,
                FontSize = 16
            };
            lbl_cicleno2.SetBinding(Span.TextProperty, "Employee.CycleName");
            var lbl_cicleno1 = new Span()
            {
                Text = "Ciclo: ",
                TextColor = Color.Black,
                FontSize = 16,
            };
            FormattedString fs2 = new FormattedString();
            fs2.Spans.Add(lbl_cicleno1);
            fs2.Spans.Add(lbl_cicleno2);
            lbl_cicleno.FormattedText = fs2;


            var lbl_dateno = new Label();
            var lbl_dateno2 = new Span
            {
                Text = "____",
                TextColor = Color.Gray,
                FontSize = 16
            };
            lbl_dateno2.SetBinding(Span.TextProperty, "Employee.StarDateCycle");
            var lbl_dateno1 = new Span()
            {
                Text = "Fecha de Inicio: ",
                TextColor = Color.Black,
                FontSize = 16,
            };
            FormattedString fs1 = new FormattedString();
            fs1.Spans.Add(lbl_dateno1);
            fs1.Spans.Add(lbl_dateno2);
            lbl_dateno.FormattedText = fs1;


            var lbl_enddateno = new Label();
            var lbl_enddateno2 = new Span
            {
                Text = "____",
                TextColor = Color.Gray,
                FontSize = 16
            };
            lbl_enddateno2.SetBinding(Span.TextProperty, "Employee.EndDateCycle");
            var lbl_enddateno1 = new Span()
            {
                Text = "Fecha de Fin: ",
                TextColor = Color.Black,
                FontSize = 16,
            };
            FormattedString fs3 = new FormattedString();
            fs3.Spans.Add(lbl_enddateno1);
            fs3.Spans.Add(lbl_enddateno2);
            lbl_enddateno.FormattedText = fs3;

            // Vertical order is set by these Add calls, not by creation order, so the cycle block
            // appears above the user data heading even though that heading was created first.
            mainGridContent2.Children.Add(lbl_dat_ciclo);
            mainGridContent2.Children.Add(lbl_cicleno);
            mainGridContent2.Children.Add(lbl_dateno);
            mainGridContent2.Children.Add(lbl_enddateno);
            mainGridContent2.Children.Add(lbl_dat_uso);
            mainGridContent2.Children.Add(lbl_fuerza);
            mainGridContent2.Children.Add(lbl_fuerza1);
            mainGridContent2.Children.Add(lbl_alias);
            // In the stack this entry sits right under the "Alias (Opcional):" caption, which
            // matches its Employee.Alias binding.
            mainGridContent2.Children.Add(lbl_PhonelPers2);

            mainGridContent2.Children.Add(lbl_EmailComp);
            mainGridContent2.Children.Add(lbl_EmailComp1);
            mainGridContent2.Children.Add(lbl_EmailPers);
            mainGridContent2.Children.Add(lbl_EmailPers2);
            
            mainGridContent2.Children.Add(lbl_PhonelComp);
            mainGridContent2.Children.Add(lbl_PhonelComp1);
            mainGridContent2.Children.Add(lbl_PhonelPers);
            // This entry, bound to Employee.Phone2, follows the "Teléfono Personal (Opcional):"
            // caption in display order.
            mainGridContent2.Children.Add(lbl_PhonelComp2);

            // The detail stack fills row 1 across both columns; the right and bottom arguments are
            // again exclusive.
            grid_list_Data.Children.Add(mainGridContent2, 0, 2, 1, 2);

            // The -10 left and right margins let the button extend 10 points past each side of its
            // cell, and -5 at the bottom pulls it down, on platforms other than Android.
            var saveButton = new KButton
            {
                Text = "Guardar",
                BackgroundColor = KangarooBaseColor2,
                BorderColor = KangarooBaseColor2,
                TextColor = Color.FromHex("#FFFFFF"),
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 45,
                WidthRequest = 340,
                CornerRadius = 10,
                HorizontalOptions = LayoutOptions.Center,
                FontSize = 18,
                Margin = new Thickness(-10, 0 , -10, -5)
            };

          // On Android the side overhang is removed and a larger 20-point corner radius is used;
          // the -5 bottom margin is kept.
          if(Device.RuntimePlatform == "Android")
            {
                saveButton.Margin =  new Thickness(0, 0, 0, -5);
                saveButton.CornerRadius = 20;
            }

            grid_list_Data.Children.Add(saveButton, 0, 2);
            // Add(view, 0, 2) places the button in column 0, row 2; the span then stretches its
            // cell across both columns so it can centre on the page.
            Grid.SetColumnSpan(saveButton, 2);

            // The button only triggers SaveCommand; it reads no values itself and relies on the
            // two-way entry bindings having already updated Employee.
            saveButton.SetBinding(Button.CommandProperty, "SaveCommand");

            // When the session rule is on, only the three editable entries get a capitalizing
            // keyboard; the read-only labels are unaffected.
            if (Global.Default.Sesion.TextInputUpperCaseRule)
            {
                lbl_PhonelComp2.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeCharacter);
                lbl_EmailPers2.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeCharacter);
                lbl_PhonelPers2.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeCharacter);
            }


            // The ScrollView lets the outer grid scroll vertically once the header, detail stack
            // and button are taller than the screen.
            var scrollView = new ScrollView()
            {
                Content = grid_list_Data, 

            };

            this.Content = scrollView;


        }

        void TapUsr_Tapped(object sender, EventArgs e)
        {

        }
    }
}
