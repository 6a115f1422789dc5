/*
 * Builds the page's interface in code. A title bar has a back image bound to CloseCommand. Two
 * swipeable tabs each hold an Add button and a swipeable list bound to view-model collections.
 * List sizes come from PlatformValue wrapping IdiomValue, so an iOS tablet gets relation rows 130
 * high.
 */
using FFImageLoading.Forms;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.TabView;
using Xamarin.Forms;
using SelectionIndicatorSettings = Syncfusion.XForms.TabView.SelectionIndicatorSettings;
using SelectionIndicatorPosition = Syncfusion.XForms.TabView.SelectionIndicatorPosition;

namespace DrameVik.Views
{
    public partial class CustomerRelationship2Page : ContentPage
    {

        private void InitializeComponent()
        {
            var customerButtonStyle = new Style(typeof(SfButton));
            customerButtonStyle.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = Application.Current.Resources["KangarooColor2"] });
            customerButtonStyle.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = Color.Transparent });
            customerButtonStyle.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 16d });

            var customerLabelStyle = new Style(typeof(Label));
            customerLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            customerLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });

            var resources = new ResourceDictionary();
            resources.Add("CustomerButton", customerButtonStyle);
            resources.Add("CustomerLabel1", customerLabelStyle);
            Resources = resources;

            BackgroundColor = (Color)Application.Current.Resources["MainWrapperBackgroundColor"];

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

            var titleLabel = new Label
            {
                Text = "Relaciones",
                HorizontalOptions = LayoutOptions.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = (double)Application.Current.Resources["KangarooTitleFontSize"],
                TextColor = Color.White,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(titleLabel, 1);
            titleGrid.Children.Add(titleLabel);

            titleLayout.Children.Add(titleGrid);
            NavigationPage.SetTitleView(this, titleLayout);

            // Tabs
            var rootGrid = new Grid();

            tabView = new SfTabView
            {
                BackgroundColor = Color.FromHex("#F6F6F6"),
                Margin = new Thickness(4, 0, 4, 0),
                EnableSwiping = true
            };
            tabView.SelectionIndicatorSettings = new SelectionIndicatorSettings
            {
                Color = (Color)Application.Current.Resources["KangarooBaseColor1"],
                Position = SelectionIndicatorPosition.Bottom,
                AnimationDuration = 200,
                StrokeThickness = 5
            };

            // Relations and affiliations
            var relationTab = new SfTabItem
            {
                Title = "Rel. y Afiliaciones",
                SelectionColor = (Color)Application.Current.Resources["KangarooBaseColor1"]
            };

            var relationGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 5,
                Padding = new Thickness(5, 5, 5, 0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            relationGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            relationGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var relationButtons = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(10, 0, 0, 0),
                Spacing = 0
            };
            Grid.SetRow(relationButtons, 0);

            btnAgregar = new SfButton { HorizontalOptions = LayoutOptions.Center };
            btnAgregar.SetBinding(SfButton.CommandProperty, "AddCommand");
            btnAgregar.Text = "Agregar";
            btnAgregar.Style = (Style)Application.Current.Resources["AddButton"];
            relationButtons.Children.Add(btnAgregar);
            relationGrid.Children.Add(relationButtons);

            lvRelation = new SfListView { Margin = new Thickness(0, 20, 0, 0) };
            Grid.SetRow(lvRelation, 1);
            lvRelation.SetBinding(SfListView.ItemsSourceProperty, "Items1");
            lvRelation.AutoFitMode = AutoFitMode.None;
            lvRelation.SelectionMode = Syncfusion.ListView.XForms.SelectionMode.None;
            lvRelation.SelectionGesture = TouchGesture.DoubleTap;
            lvRelation.SwipeEnded += ListView1_SwipeEnded;
            lvRelation.SwipeStarted += ListView1_SwipeStarted;
            lvRelation.SetBinding(SfListView.SelectedItemProperty, "SelectedCustomerRelationModel");
            lvRelation.SelectionChanged += ListView1_SelectionChanged;
            lvRelation.AllowSwiping = true;
            lvRelation.ItemSize = PlatformValue(IdiomValue(160, 150), IdiomValue(160, 130));
            lvRelation.SwipeOffset = PlatformValue(IdiomValue(30, 30), IdiomValue(120, 120));
            lvRelation.SwipeThreshold = PlatformValue(IdiomValue(20, 20), IdiomValue(30, 30));

            lvRelation.ItemTemplate = new DataTemplate(new RelationItemTemplateLoader { root = this }.LoadDataTemplate);
            RightSwipeTemplate4 = new DataTemplate(new RelationRightSwipeTemplateLoader { root = this }.LoadDataTemplate);
            lvRelation.RightSwipeTemplate = RightSwipeTemplate4;
            LeftSwipeTemplate4 = new DataTemplate(new RelationLeftSwipeTemplateLoader { root = this }.LoadDataTemplate);
            lvRelation.LeftSwipeTemplate = LeftSwipeTemplate4;

            relationGrid.Children.Add(lvRelation);
            relationTab.Content = relationGrid;
            tabView.Items.Add(relationTab);

            // Network and links
            var mapTab = new SfTabItem
            {
                Title = "Red y Vínculos",
                SelectionColor = (Color)Application.Current.Resources["KangarooBaseColor1"]
            };

            var mapGrid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 5,
                Padding = new Thickness(5, 5, 5, 0),
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            mapGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            mapGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var mapButtons = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(10, 0, 0, 0),
                Spacing = 0
            };
            Grid.SetRow(mapButtons, 0);

            btnAgregar2 = new SfButton { HorizontalOptions = LayoutOptions.Center };
            btnAgregar2.SetBinding(SfButton.CommandProperty, "AddMapCommand");
            btnAgregar2.Text = "Agregar";
            btnAgregar2.Style = (Style)Application.Current.Resources["AddButton"];
            mapButtons.Children.Add(btnAgregar2);
            mapGrid.Children.Add(mapButtons);

            lvMap = new SfListView { Margin = new Thickness(0, 20, 0, 0) };
            Grid.SetRow(lvMap, 1);
            lvMap.SetBinding(SfListView.ItemsSourceProperty, "MapItems");
            lvMap.AutoFitMode = AutoFitMode.None;
            lvMap.SelectionMode = Syncfusion.ListView.XForms.SelectionMode.None;
            lvMap.SelectionGesture = TouchGesture.DoubleTap;
            lvMap.SwipeEnded += ListView2_SwipeEnded;
            lvMap.SwipeStarted += ListView2_SwipeStarted;
            lvMap.SetBinding(SfListView.SelectedItemProperty, "SelectedCustomerMapModel");
            lvMap.SelectionChanged += ListView2_SelectionChanged;
            lvMap.AllowSwiping = true;
            lvMap.ItemSize = PlatformValue(IdiomValue(230, 230), IdiomValue(225, 225));
            lvMap.SwipeOffset = PlatformValue(IdiomValue(30, 30), IdiomValue(120, 120));
            lvMap.SwipeThreshold = PlatformValue(IdiomValue(20, 20), IdiomValue(30, 30));

            lvMap.ItemTemplate = new DataTemplate(new MapItemTemplateLoader { root = this }.LoadDataTemplate);
            RightSwipeTemplate5 = new DataTemplate(new MapRightSwipeTemplateLoader { root = this }.LoadDataTemplate);
            lvMap.RightSwipeTemplate = RightSwipeTemplate5;

            mapGrid.Children.Add(lvMap);
            mapTab.Content = mapGrid;
            tabView.Items.Add(mapTab);

            rootGrid.Children.Add(tabView);
            Content = rootGrid;
        }

        private static double IdiomValue(double phone, double tablet)
        {
            switch (Device.Idiom)
            {
                case TargetIdiom.Phone:
                    return phone;
                case TargetIdiom.Tablet:
                    return tablet;
                default:
                    // Any other idiom, such as desktop, yields 0.
                    return 0d;
            }
        }

        private static double PlatformValue(double android, double ios)
        {
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    return android;
                case Device.iOS:
                    return ios;
                default:
                    // Any other platform yields 0, so list item sizes and swipe settings are set
                    // to 0 there.
                    return 0d;
            }
        }
    }
}
