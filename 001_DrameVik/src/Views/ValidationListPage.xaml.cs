/*
 * Builds the page's visual tree in code: local styles, a title bar, a total, segments, a search
 * box and a list, wrapped in a popup layout. Controls bind to view-model members by name, and
 * named fields are registered in the page's name scope last.
 */
using System.Collections.Generic;
using FFImageLoading.Forms;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.PopupLayout;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ValidationListPage : ContentPage
    {
        private CachedImage image1;
        private SfPopupLayout popupLayout;
        private SfSegmentedControl segmentedControl;
        private Image f_icon;
        private KEntry txtSearch;
        private SfListView listview1;


        /// <summary>
        /// A missing key or a value of another type throws instead of returning a default.
        /// </summary>
        private static T AppResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        private static void Register(Xamarin.Forms.Internals.INameScope scope, string name, Element element)
        {
            scope.RegisterName(name, element);
            // Keeps any StyleId already set and only falls back to the registered name.
            if (element.StyleId == null)
                element.StyleId = name;
        }

        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, true);
            BackgroundColor = AppResource<Color>("BackgroudHomeColor");

            // Page resources
            var entryPlaceholderColor = Color.FromHex("#A0FFFFFF");
            var foregroundTextColor = Color.FromHex("#FFFFFF");
            var borderBackgroundColor = Color.FromHex("#20FFFFFF");
            Resources.Add("EntryPlaceholderColor", entryPlaceholderColor);
            Resources.Add("ForegroundTextColor", foregroundTextColor);
            Resources.Add("BorderBackgroundColor", borderBackgroundColor);

            var entryStyle = new Style(typeof(KEntry));
            entryStyle.Setters.Add(new Setter { Property = Entry.PlaceholderColorProperty, Value = entryPlaceholderColor });
            entryStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            entryStyle.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = foregroundTextColor });
            entryStyle.Setters.Add(new Setter { Property = Entry.FontSizeProperty, Value = 16d });
            entryStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(10, 0, 0, 0) });
            entryStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            entryStyle.Setters.Add(new Setter { Property = Entry.ReturnTypeProperty, Value = ReturnType.Done });
            Resources.Add("EntryStyle", entryStyle);

            var borderStyle = new Style(typeof(SfBorder));
            borderStyle.Setters.Add(new Setter { Property = SfBorder.BackgroundColorProperty, Value = borderBackgroundColor });
            borderStyle.Setters.Add(new Setter { Property = SfBorder.BorderColorProperty, Value = Color.Transparent });
            borderStyle.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(20) });
            borderStyle.Setters.Add(new Setter { Property = SfBorder.BorderWidthProperty, Value = 1d });
            borderStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 20d });
            Resources.Add("SfBorderStyle", borderStyle);

            var borderStyle2 = new Style(typeof(SfBorder));
            borderStyle2.Setters.Add(new Setter { Property = SfBorder.BackgroundColorProperty, Value = borderBackgroundColor });
            borderStyle2.Setters.Add(new Setter { Property = SfBorder.HasShadowProperty, Value = false });
            borderStyle2.Setters.Add(new Setter { Property = SfBorder.BorderColorProperty, Value = Color.Transparent });
            borderStyle2.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(22) });
            borderStyle2.Setters.Add(new Setter { Property = SfBorder.BorderWidthProperty, Value = 1d });
            Resources.Add("SfBorderStyle2", borderStyle2);

            var labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = AppResource<Color>("KangarooBaseColor2") });
            labelStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            labelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });
            Resources.Add("label1", labelStyle);

            Resources.Add(new ResourceDictionary
            {
                { "NameToFullNameConverter3", new NameToFullNameConverter3() }
            });

            // Title bar
            var titleGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand };
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
            titleGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.2, GridUnitType.Star) });

            image1 = new CachedImage
            {
                Source = ImageSource.FromFile("back.png"),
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

            var titleLabel = new Label
            {
                Text = "Estatus ABC",
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = AppResource<double>("KangarooTitleFontSize"),
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(titleLabel, 1);
            titleGrid.Children.Add(titleLabel);

            var titleView = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 5, 0),
                HeightRequest = 80,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            titleView.Children.Add(titleGrid);
            NavigationPage.SetTitleView(this, titleView);

            // Main grid
            var mainGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(25) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.83, GridUnitType.Star) });

            // Total
            var totalPanel = new StackLayout
            {
                VerticalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End,
                Spacing = 5,
                Margin = new Thickness(15, 0, 10, 0)
            };
            Grid.SetRow(totalPanel, 0);
            totalPanel.Children.Add(new Label
            {
                Text = "Total:",
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Start,
                Style = AppResource<Style>("lblHomeTotal"),
                VerticalTextAlignment = TextAlignment.Start
            });
            var totalLabel = new Label
            {
                TextColor = AppResource<Color>("KangarooBaseColor2"),
                HorizontalTextAlignment = TextAlignment.Start,
                Style = AppResource<Style>("lblHomeTotal"),
                VerticalTextAlignment = TextAlignment.Start
            };
            totalLabel.SetBinding(Label.TextProperty, "Total");
            totalPanel.Children.Add(totalLabel);
            mainGrid.Children.Add(totalPanel);

            // Segments and filter
            var segmentPanel = new StackLayout
            {
                Spacing = 5,
                Margin = new Thickness(10, 0, 10, 0),
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(segmentPanel, 1);

            segmentedControl = new SfSegmentedControl
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                CornerRadius = 20,
                HeightRequest = 33,
                BorderColor = Color.Transparent,
                SelectedIndex = 0,
                Color = AppResource<Color>("KangarooBaseColor2"),
                FontSize = 15,
                DisplayMode = SegmentDisplayMode.Text,
                VisibleSegmentsCount = 3,
                FontColor = Color.White,
                SelectionTextColor = Color.White,
                SegmentHeight = 35,
                SelectionIndicatorSettings = new SelectionIndicatorSettings
                {
                    Color = AppResource<Color>("KangarooBaseColor1"),
                    StrokeThickness = 10
                },
                ItemsSource = new List<string> { "Altas", "Bajas", "Cambios" }
            };
            segmentPanel.Children.Add(segmentedControl);

            f_icon = new Image
            {
                HeightRequest = 35,
                Aspect = Aspect.AspectFit,
                VerticalOptions = LayoutOptions.Start
            };
            f_icon.SetBinding(Image.SourceProperty, "f_icons");
            Grid.SetColumn(f_icon, 3);
            var filterTap = new TapGestureRecognizer();
            filterTap.SetBinding(TapGestureRecognizer.CommandProperty, "TapCommand_img_filtro");
            f_icon.GestureRecognizers.Add(filterTap);
            segmentPanel.Children.Add(f_icon);
            mainGrid.Children.Add(segmentPanel);

            // List area
            var listBorder = new SfBorder
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 10, 0),
                Style = borderStyle2
            };
            Grid.SetRow(listBorder, 3);

            var listGrid = new Grid { BackgroundColor = Color.White };
            Grid.SetRow(listGrid, 2);
            listGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            listGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var searchGrid = new Grid { Margin = new Thickness(10, 5, 10, 5) };
            Grid.SetRow(searchGrid, 0);
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.1, GridUnitType.Star) });

            var searchBorder = new SfBorder
            {
                BorderColor = AppResource<Color>("KangarooBaseColor2"),
                Margin = new Thickness(0, 10, 0, 0),
                Style = borderStyle,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 40
            };
            Grid.SetColumn(searchBorder, 0);

            txtSearch = new KEntry
            {
                Placeholder = "Buscar",
                Style = entryStyle,
                IsTextPredictionEnabled = false,
                TextColor = AppResource<Color>("KangarooGray"),
                PlaceholderColor = AppResource<Color>("KangarooGray"),
                VerticalOptions = LayoutOptions.Center
            };
            txtSearch.SetBinding(Entry.TextProperty, "SearchText");
            searchBorder.Content = txtSearch;
            searchGrid.Children.Add(searchBorder);

            var searchIcon = new Label
            {
                FontSize = 20,
                Text = "\uF209",
                Style = AppResource<Style>("FontIcon"),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AppResource<Color>("KangarooBaseColor2"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(searchIcon, 1);
            var searchTap = new TapGestureRecognizer();
            searchTap.SetBinding(TapGestureRecognizer.CommandProperty, "SearchCommand");
            searchIcon.GestureRecognizers.Add(searchTap);
            searchGrid.Children.Add(searchIcon);

            var cancelIcon = new Label
            {
                FontSize = 20,
                Text = "\uF15D",
                Style = AppResource<Style>("FontIcon"),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = AppResource<Color>("KangarooBaseColor2"),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(cancelIcon, 2);
            var cancelTap = new TapGestureRecognizer();
            cancelTap.SetBinding(TapGestureRecognizer.CommandProperty, "SearchCancelCommand");
            cancelIcon.GestureRecognizers.Add(cancelTap);
            searchGrid.Children.Add(cancelIcon);
            listGrid.Children.Add(searchGrid);

            listview1 = new SfListView
            {
                AutoFitMode = AutoFitMode.Height,
                BackgroundColor = Color.White,
                Margin = new Thickness(0),
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.None,
                ItemTemplate = new DataTemplate(LoadItemTemplate)
            };
            listview1.SetBinding(SfListView.ItemsSourceProperty, "Items");
            Grid.SetRow(listview1, 1);
            listview1.SetBinding(SfListView.SelectedItemProperty, "SelectedItem");
            listview1.SelectionChanged += Handle_SelectionChanged_1;
            listGrid.Children.Add(listview1);

            listBorder.Content = listGrid;
            mainGrid.Children.Add(listBorder);

            var rootGrid = new Grid();
            rootGrid.Children.Add(mainGrid);

            // Popup
            popupLayout = new SfPopupLayout { Content = rootGrid };
            popupLayout.SetBinding(SfPopupLayout.IsOpenProperty, "DisplayPopup");
            popupLayout.PopupView = new PopupView
            {
                WidthRequest = 350,
                HeightRequest = 600,
                ShowFooter = false,
                AnimationMode = AnimationMode.SlideOnRight,
                HeaderTemplate = new DataTemplate(LoadPopupHeaderTemplate),
                ContentTemplate = new DataTemplate(LoadPopupContentTemplate)
            };

            Content = popupLayout;

            var nameScope = Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new Xamarin.Forms.Internals.NameScope();
            Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);
            Register(nameScope, "image1", image1);
            Register(nameScope, "popupLayout", popupLayout);
            Register(nameScope, "segmentedControl", segmentedControl);
            Register(nameScope, "f_icon", f_icon);
            Register(nameScope, "txtSearch", txtSearch);
            Register(nameScope, "listview1", listview1);
        }
    }
}
