/*
 * Builds the event list page in code. A custom title bar sits above a popup layout, which wraps a
 * total line, a Hoy/Semana/Ciclo segment control, three filter buttons, a search row and an
 * auto-loading list with a floating sort menu. Controls bind by path to properties and commands on
 * the BindingContext. FindResource supplies styles, colours and sizes from the page's resources
 * first, then the application's.
 */
using FFImageLoading.Forms;
using DrameVik.Views.Templates;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.PopupLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

namespace DrameVik.Views
{
    [DesignTimeVisible(false)]
    public partial class EventList2Page : ContentPage
    {
        /// <summary>
        /// Back arrow in the title bar; tapping it runs CloseCommand.
        /// </summary>
        private CachedImage image1;
        private Label lblTitle;
        /// <summary>
        /// Profile image bound to custimg and cached for one day; tapping it runs NewCommands.
        /// </summary>
        private CachedImage imagep;
        /// <summary>
        /// Root content of the page; its popup opens and closes with DisplayPopup.
        /// </summary>
        private SfPopupLayout popupLayout;
        /// <summary>
        /// Three visible segments with the first selected at start; changes go to
        /// Seg_SelectionChanged.
        /// </summary>
        private SfSegmentedControl seg;
        private KButton btntodos;
        private KButton btnabierto;
        private KButton btncerrado;
        private SfBorder Search;
        private Label SearchBtn;
        /// <summary>
        /// Bound to PagedItems; scrolling near the end runs LoadMoreItemsCommand and passes the
        /// list itself as the parameter.
        /// </summary>
        private SfListView lv;
        private SfButton FR;
        private SfButton TB;
        private SfButton TW;
        private SfButton TW1;
        private SfButton FB;


        /// <summary>
        /// Looks up the page's own resources first, then the application's. A missing key in both
        /// throws, and a value of another type fails the cast.
        /// </summary>
        private T FindResource<T>(string key)
        {
            // A page entry hides an application entry with the same key, so keys added in
            // InitializeComponent take precedence.
            if (Resources.TryGetValue(key, out object value))
                return (T)value;
            return (T)Application.Current.Resources[key];
        }

        /// <summary>
        /// Builds the page in code. The resources added here must exist before FindResource reads
        /// them, so "SfBorderStyle" and "SmallFontSize1" are added before the border and buttons
        /// that use them.
        /// </summary>
        private void InitializeComponent()
        {
            BackgroundColor = FindResource<Color>("BackgroudHomeColor");
            NavigationPage.SetHasNavigationBar(this, true);

            Resources.Add("BorderBackgroundColor", Color.White);
            Resources.Add("SmallFontSize1", 12d);
            var borderStyle = new Style(typeof(SfBorder));
            borderStyle.Setters.Add(new Setter { Property = SfBorder.BackgroundColorProperty, Value = FindResource<Color>("BorderBackgroundColor") });
            borderStyle.Setters.Add(new Setter { Property = SfBorder.HasShadowProperty, Value = false });
            borderStyle.Setters.Add(new Setter { Property = SfBorder.BorderColorProperty, Value = Color.Transparent });
            borderStyle.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(22) });
            borderStyle.Setters.Add(new Setter { Property = SfBorder.BorderWidthProperty, Value = 1d });
            Resources.Add("SfBorderStyle", borderStyle);

            // Title bar
            var titleLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 5, 0),
                HeightRequest = 80,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            var titleGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand };
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.2, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.6, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.2, GridUnitType.Star) });

            image1 = new CachedImage
            {
                Source = "back.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                Aspect = Aspect.AspectFill,
                WidthRequest = 25,
                HeightRequest = 25
            };
            Grid.SetColumn(image1, 0);
            var closeTap = new TapGestureRecognizer();
            closeTap.SetBinding(TapGestureRecognizer.CommandProperty, "CloseCommand");
            image1.GestureRecognizers.Add(closeTap);
            titleGrid.Children.Add(image1);

            lblTitle = new Label
            {
                Text = "Titulo",
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = FindResource<double>("KangarooTitleFontSize"),
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(lblTitle, 1);
            titleGrid.Children.Add(lblTitle);
            titleLayout.Children.Add(titleGrid);

            var profileLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 0, 5, 0),
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(profileLayout, 2);
            imagep = new CachedImage
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Aspect = Aspect.AspectFill,
                WidthRequest = 35,
                HeightRequest = 35,
                CacheDuration = TimeSpan.FromDays(1),
                FadeAnimationEnabled = true
            };
            imagep.SetBinding(CachedImage.SourceProperty, "custimg");
            var newTap = new TapGestureRecognizer();
            newTap.SetBinding(TapGestureRecognizer.CommandProperty, "NewCommands");
            imagep.GestureRecognizers.Add(newTap);
            profileLayout.Children.Add(imagep);
            titleLayout.Children.Add(profileLayout);
            NavigationPage.SetTitleView(this, titleLayout);

            // Page content
            popupLayout = new SfPopupLayout();
            popupLayout.SetBinding(SfPopupLayout.IsOpenProperty, "DisplayPopup");

            var rootGrid = new Grid();
            var mainGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0,
                Margin = new Thickness(5, 17, 5, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(.1) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var totalLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 5,
                Margin = new Thickness(0, 0, 10, 0),
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetRow(totalLayout, 1);
            totalLayout.Children.Add(new Label
            {
                Text = "Total:",
                TextColor = Color.White,
                FontAttributes = FontAttributes.Bold,
                Style = FindResource<Style>("lblHomeTotal")
            });
            var totalLabel = new Label
            {
                TextColor = FindResource<Color>("KangarooBaseColor2"),
                HorizontalOptions = LayoutOptions.Start,
                FontAttributes = FontAttributes.Bold,
                Margin = new Thickness(1, 0, 0, 0),
                Style = FindResource<Style>("lblHomeTotal")
            };
            totalLabel.SetBinding(Label.TextProperty, "Total");
            totalLayout.Children.Add(totalLabel);
            mainGrid.Children.Add(totalLayout);

            seg = new SfSegmentedControl
            {
                CornerRadius = 20,
                HeightRequest = 35,
                Margin = new Thickness(5, 10, 5, 0),
                BorderColor = Color.Transparent,
                SelectedIndex = 0,
                FontSize = 15,
                DisplayMode = SegmentDisplayMode.Text,
                VisibleSegmentsCount = 3,
                FontColor = Color.White,
                Color = FindResource<Color>("KangarooBaseColor2"),
                SelectionTextColor = Color.White,
                SegmentHeight = 35
            };
            Grid.SetRow(seg, 2);
            seg.SelectionChanged += Seg_SelectionChanged;
            seg.SelectionIndicatorSettings = new SelectionIndicatorSettings
            {
                Color = FindResource<Color>("KangarooBaseColor1"),
                StrokeThickness = 10
            };
            seg.ItemsSource = new List<string> { "Hoy", "Semana", "Ciclo" };
            mainGrid.Children.Add(seg);

            var filterGrid = new Grid
            {
                Margin = new Thickness(5),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(filterGrid, 3);
            filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.3, GridUnitType.Star) });
            filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.3, GridUnitType.Star) });
            filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.3, GridUnitType.Star) });
            filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.1, GridUnitType.Star) });

            btntodos = CreateFilterButton("Todas", "KangarooGray", "AllCommand");
            Grid.SetColumn(btntodos, 0);
            filterGrid.Children.Add(btntodos);

            btnabierto = CreateFilterButton("Pendientes", "KangarooSeparator", "PendCommand");
            Grid.SetColumn(btnabierto, 1);
            filterGrid.Children.Add(btnabierto);

            btncerrado = CreateFilterButton("Registradas", "KangarooSeparator", "DoneCommand");
            Grid.SetColumn(btncerrado, 2);
            filterGrid.Children.Add(btncerrado);

            var filterImage = new Image
            {
                VerticalOptions = LayoutOptions.Start,
                Aspect = Aspect.AspectFit,
                WidthRequest = new OnIdiom<double> { Phone = 35, Tablet = 60 }
            };
            Grid.SetColumn(filterImage, 3);
            filterImage.SetBinding(Image.SourceProperty, "IsFilter");
            var filterTap = new TapGestureRecognizer();
            filterTap.SetBinding(TapGestureRecognizer.CommandProperty, "TapCommand_img_filtro");
            filterImage.GestureRecognizers.Add(filterTap);
            filterGrid.Children.Add(filterImage);
            mainGrid.Children.Add(filterGrid);

            var listBorder = new SfBorder
            {
                Margin = new Thickness(5, -5, 5, -30),
                Padding = new Thickness(15),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = FindResource<Style>("SfBorderStyle")
            };
            Grid.SetRow(listBorder, 4);

            var listGrid = new Grid();
            listGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            listGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var searchGrid = new Grid { ColumnSpacing = 10 };
            Grid.SetRow(searchGrid, 0);
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.9, GridUnitType.Star) });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.1, GridUnitType.Star) });

            Search = new SfBorder { Style = FindResource<Style>("SfBorderStyle1") };
            Grid.SetColumn(Search, 0);
            searchGrid.Children.Add(Search);

            SearchBtn = new Label
            {
                FontSize = 20,
                Style = FindResource<Style>("FontIcon"),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Text = "\uF209",
                TextColor = FindResource<Color>("KangarooBaseColor2")
            };
            Grid.SetColumn(SearchBtn, 1);
            searchGrid.Children.Add(SearchBtn);
            listGrid.Children.Add(searchGrid);

            lv = new SfListView
            {
                AutoFitMode = AutoFitMode.Height,
                BackgroundColor = Color.White,
                Margin = new Thickness(0, 1, 0, 0),
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Single,
                IsClippedToBounds = true
            };
            Grid.SetRow(lv, 1);
            lv.SetBinding(SfListView.ItemsSourceProperty, "PagedItems");
            lv.SetBinding(SfListView.SelectedItemProperty, "SelectedItem");
            lv.SelectionChanged += SelectionChanged1;
            lv.SelectionBackgroundColor = Color.Transparent;
            lv.SetBinding(SfListView.ItemSizeProperty, "PageSize");
            lv.LoadMoreOption = LoadMoreOption.AutoOnScroll;
            lv.SetBinding(SfListView.LoadMoreCommandProperty, "LoadMoreItemsCommand");
            lv.SetBinding(SfListView.LoadMoreCommandParameterProperty, new Binding(".", source: lv));
            lv.ItemSize = new OnPlatform<double>
            {
                Android = new OnIdiom<double> { Phone = 190, Tablet = 190 },
                iOS = new OnIdiom<double> { Phone = 190, Tablet = 190 }
            };
            listGrid.Children.Add(lv);

            var sortMenu = new FloatingMenu
            {
                Margin = new Thickness(0, 0, 5, 40),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetRow(sortMenu, 1);
            sortMenu.SetValue(FloatingMenu.BGColorProperty, Color.Transparent);
            sortMenu.SetValue(FloatingMenu.OpenIconProperty, "fab.png");
            sortMenu.SetValue(FloatingMenu.CloseIconProperty, "X.png");

            FR = CreateSortButton("Frecuencia", new Thickness(5, 0, 0, -20), "5");
            sortMenu.Children.Add(FR);
            TB = CreateSortButton("Categoría", new Thickness(5, 0, 0, -20), "3");
            sortMenu.Children.Add(TB);
            TW = CreateSortButton("Fecha Plan", new Thickness(5, 0, 0, -15), "2");
            sortMenu.Children.Add(TW);
            TW1 = CreateSortButton("F. Registro", new Thickness(5, 0, 0, -15), "4");
            sortMenu.Children.Add(TW1);
            FB = CreateSortButton("Nombre", new Thickness(5, 0, 0, -15), "1");
            sortMenu.Children.Add(FB);
            listGrid.Children.Add(sortMenu);

            listBorder.Content = listGrid;
            mainGrid.Children.Add(listBorder);
            rootGrid.Children.Add(mainGrid);
            popupLayout.Content = rootGrid;

            popupLayout.PopupView = new PopupView
            {
                WidthRequest = 350,
                HeightRequest = 600,
                ShowFooter = false,
                AnimationMode = Syncfusion.XForms.PopupLayout.AnimationMode.SlideOnRight,
                HeaderTemplate = NoDatosFiltrosDataTemplate,
                ContentTemplate = FiltrosDataTemplate
            };

            Content = popupLayout;
        }

        /// <summary>
        /// Buttons share one look and differ only by colour key and bound command. The key sets
        /// both the fill and the border colour.
        /// </summary>
        private KButton CreateFilterButton(string text, string colorKey, string commandPath)
        {
            var button = new KButton
            {
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                Text = text,
                FontAttributes = FontAttributes.Bold,
                FontSize = FindResource<double>("SmallFontSize1"),
                TextColor = Color.White,
                CornerRadius = 15,
                BackgroundColor = FindResource<Color>(colorKey),
                BorderColor = FindResource<Color>(colorKey),
                BorderWidth = 1,
                Margin = new Thickness(0),
                WidthRequest = 100,
                HeightRequest = 35
            };
            // The path resolves against the button's BindingContext, so without a matching command
            // there the button does nothing.
            button.SetBinding(Button.CommandProperty, commandPath);
            return button;
        }

        /// <summary>
        /// Every sort button runs the same "SortCommand". The string parameter, "1" to "5", tells
        /// which order to apply.
        /// </summary>
        private SfButton CreateSortButton(string text, Thickness margin, string parameter)
        {
            var button = new SfButton
            {
                Text = text,
                Margin = margin,
                Style = FindResource<Style>("SortItem")
            };
            button.SetBinding(SfButton.CommandProperty, "SortCommand");
            // The parameter stays a string, so the bound command receives "1" to "5" as text.
            button.CommandParameter = parameter;
            return button;
        }
    }
}
