/*
 * Builds the customer home page in code: a top bar, a three-segment selector, two rows of bound
 * items, a customer image and a bottom bar of sync, location, plan and new-customer actions, all
 * wrapped in a popup layout. Values and tap commands are bound by path to the binding context,
 * which the handlers cast to CustomerHomeViewModel. Resources are added before the styles that
 * read them, and the back button closes an open popup before it falls back to logout.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using DrameVik.Services;
using DrameVik.ViewModels;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Realms;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.BadgeView;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.PopupLayout;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    public partial class CustomerHomeBoardPage : ContentPage
    {
        private CustomerHomeBoardPage page;
        private SfPopupLayout popupLayout;
        private Grid GRidCustOme;
        private CachedImage image1;
        private CachedImage theImage;
        private SfSegmentedControl segmentedControl;
        private CachedImage imagep;


        /// <summary>
        /// Reuses any existing name scope so the names registered at the end land on this page.
        /// Content is assigned last, once the whole tree is built and named.
        /// </summary>
        private void InitializeComponent()
        {
            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);

            NavigationPage.SetHasNavigationBar(this, false);
            BackgroundColor = StaticResource<Color>("BackgroudHomeColor");

            Resources.Add("Kangaroo", new Kangaroo());

            var textSize = new OnPlatform<double>();
            textSize.Platforms.Add(new On { Platform = new List<string> { "iOS", "UWP" }, Value = 14d });
            textSize.Platforms.Add(new On { Platform = new List<string> { "Android", "macOS" }, Value = 13d });
            Resources.Add("textSize", textSize);

            var font = new OnPlatform<string>();
            font.Platforms.Add(new On { Platform = new List<string> { "Android" }, Value = "Roboto-Regular" });
            font.Platforms.Add(new On { Platform = new List<string> { "iOS", "macOS" }, Value = "SFProText-Regular" });
            font.Platforms.Add(new On { Platform = new List<string> { "UWP" }, Value = "SegoeUI" });
            Resources.Add("font", font);

            var maximumWidth = new OnPlatform<double>();
            maximumWidth.Platforms.Add(new On
            {
                Platform = new List<string> { "Android", "UWP", "iOS", "macOS" },
                Value = new OnIdiom<double> { Phone = 150d, Tablet = 300d, Desktop = 500d }
            });
            Resources.Add("maximumWidth", maximumWidth);

            var minimumWidth = new OnPlatform<double>();
            minimumWidth.Platforms.Add(new On
            {
                Platform = new List<string> { "Android", "UWP", "iOS", "macOS" },
                Value = new OnIdiom<double> { Phone = 60d, Tablet = 60d }
            });
            Resources.Add("minimumWidth", minimumWidth);

            var customerLabel1 = new Style(typeof(Label));
            customerLabel1.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            customerLabel1.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });
            Resources.Add("CustomerLabel1", customerLabel1);

            var imageStyle = new Style(typeof(Image));
            imageStyle.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = ByIdiom(60d, 60d, 100d, 60d) });
            imageStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = ByIdiom(60d, 60d, 100d, 60d) });
            Resources.Add("ImageStyle", imageStyle);

            var stack1Style = new Style(typeof(StackLayout));
            stack1Style.Setters.Add(new Setter { Property = StackLayout.SpacingProperty, Value = ByIdiom(30d, 70d, 70d, 30d) });
            Resources.Add("Stack1Style", stack1Style);

            var gridStyle = new Style(typeof(Grid));
            gridStyle.Setters.Add(new Setter { Property = Grid.RowSpacingProperty, Value = ByIdiom(20d, 50d, 50d, 20d) });
            Resources.Add("GridStyle", gridStyle);

            var label1Style = new Style(typeof(Label));
            label1Style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = ByIdiom(14d, 18d, 18d, 14d) });
            Resources.Add("Label1Style", label1Style);

            var label2Style = new Style(typeof(Label));
            label2Style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = ByIdiom(16d, 20d, 20d, 18d) });
            Resources.Add("Label2Style", label2Style);

            var customerButton = new Style(typeof(SfButton));
            customerButton.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = Color.White });
            customerButton.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = StaticResource<Color>("KangarooColor2") });
            customerButton.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 16d });
            customerButton.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(10) });
            Resources.Add("CustomerButton", customerButton);

            var customerButton2 = new Style(typeof(SfButton));
            customerButton2.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = Color.White });
            customerButton2.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = StaticResource<Color>("KangarooBaseColor1") });
            customerButton2.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 16d });
            customerButton2.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(10) });
            Resources.Add("CustomerButton2", customerButton2);

            popupLayout = new SfPopupLayout();
            popupLayout.SetBinding(SfPopupLayout.IsOpenProperty, "DisplayPopup");
            popupLayout.PropertyChanged += test;
            var popupView = new PopupView
            {
                AutoSizeMode = AutoSizeMode.Both,
                ShowFooter = false,
                AcceptButtonText = "Ok",
                DeclineButtonText = "",
                HeaderTemplate = new DataTemplate(LoadPopupHeaderTemplate),
                ContentTemplate = new DataTemplate(LoadDataTemplate)
            };
            popupLayout.PopupView = popupView;

            var rootGrid = new Grid();
            var mainGrid = new Grid
            {
                ColumnSpacing = 0d,
                RowSpacing = 0d,
                Margin = new Thickness(10, 15, 10, 20)
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(100) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            GRidCustOme = new Grid();
            Grid.SetRow(GRidCustOme, 0);
            GRidCustOme.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.33, GridUnitType.Star) });
            GRidCustOme.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.33, GridUnitType.Star) });
            GRidCustOme.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.33, GridUnitType.Star) });

            var logoutStack = new StackLayout();
            Grid.SetColumn(logoutStack, 0);
            image1 = new CachedImage
            {
                Source = "Logout2.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0),
                Aspect = Aspect.AspectFill,
                WidthRequest = 35,
                HeightRequest = 35
            };
            AddTap(image1, "LoginCommand");
            logoutStack.Children.Add(image1);
            GRidCustOme.Children.Add(logoutStack);

            var titleLabel = new Label
            {
                TextColor = Color.White,
                Text = "Clientes",
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontAttributes = FontAttributes.Bold,
                FontSize = 20
            };
            Grid.SetColumn(titleLabel, 1);
            GRidCustOme.Children.Add(titleLabel);

            var userStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 1
            };
            Grid.SetColumn(userStack, 2);

            var messageIcon = new Image
            {
                Source = "message.png",
                WidthRequest = 32,
                HeightRequest = 32,
                Aspect = Aspect.AspectFit
            };
            AddTap(messageIcon, "MessageCommand");
            var messageBadge = new SfBadgeView
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(10, 0, 0, 0),
                Content = messageIcon,
                BadgeSettings = new BadgeSetting
                {
                    BadgeType = BadgeType.Secondary,
                    BadgeAnimation = BadgeAnimation.Scale,
                    Offset = new Point(-12, 6),
                    BadgePosition = BadgePosition.BottomLeft
                }
            };
            messageBadge.SetBinding(SfBadgeView.BadgeTextProperty, "MessageCount");
            userStack.Children.Add(messageBadge);

            theImage = new CachedImage
            {
                Margin = new Thickness(16, 0, 5, 0),
                FadeAnimationEnabled = true,
                WidthRequest = 47,
                HeightRequest = 47,
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            theImage.SetBinding(CachedImage.SourceProperty, "EmployeePhoto");
            AddTap(theImage, "TapUser");
            theImage.Transformations.Add(new CircleTransformation());
            userStack.Children.Add(theImage);
            GRidCustOme.Children.Add(userStack);
            mainGrid.Children.Add(GRidCustOme);

            segmentedControl = new SfSegmentedControl
            {
                Margin = new Thickness(20, 20, 20, 0),
                CornerRadius = 20,
                HeightRequest = 33,
                BorderColor = Color.Transparent,
                SelectedIndex = 0,
                Color = Color.FromRgb(244, 161, 64),
                FontSize = 15,
                DisplayMode = SegmentDisplayMode.Text,
                VisibleSegmentsCount = 3,
                FontColor = Color.White,
                SelectionTextColor = Color.White,
                SegmentHeight = 35
            };
            Grid.SetRow(segmentedControl, 1);
            segmentedControl.SelectionChanged += Handle_SelectionChanged;
            segmentedControl.SelectionIndicatorSettings = new SelectionIndicatorSettings
            {
                Color = Color.FromRgb(246, 141, 46),
                StrokeThickness = 10
            };
            segmentedControl.ItemsSource = new List<string> { "Activos", "Nuevos", "Inactivos" };
            mainGrid.Children.Add(segmentedControl);

            var itemsGrid = new Grid
            {
                Margin = new Thickness(10, 25, 10, 10),
                Style = gridStyle
            };
            Grid.SetRow(itemsGrid, 2);
            itemsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            itemsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var itemsStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Style = stack1Style
            };
            Grid.SetRow(itemsStack, 0);
            itemsStack.SetBinding(BindableLayout.ItemsSourceProperty, "Items");
            BindableLayout.SetItemTemplate(itemsStack, new DataTemplate(LoadItemsTemplate));
            itemsGrid.Children.Add(itemsStack);

            var items2Stack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.Center,
                Style = stack1Style
            };
            Grid.SetRow(items2Stack, 1);
            items2Stack.SetBinding(BindableLayout.ItemsSourceProperty, "Items2");
            BindableLayout.SetItemTemplate(items2Stack, new DataTemplate(LoadItems2Template));
            itemsGrid.Children.Add(items2Stack);
            mainGrid.Children.Add(itemsGrid);

            var customerImageStack = new StackLayout { TranslationY = 10 };
            Grid.SetRow(customerImageStack, 4);
            imagep = new CachedImage
            {
                VerticalOptions = LayoutOptions.End,
                TranslationX = -15,
                HorizontalOptions = LayoutOptions.End,
                Aspect = Aspect.AspectFit,
                WidthRequest = 80,
                HeightRequest = 80
            };
            imagep.SetBinding(CachedImage.SourceProperty, "custimg");
            customerImageStack.Children.Add(imagep);
            mainGrid.Children.Add(customerImageStack);

            var bottomGrid = new Grid
            {
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(0),
                RowSpacing = 0d
            };
            Grid.SetRow(bottomGrid, 5);
            bottomGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bottomGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            bottomGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            bottomGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            bottomGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            bottomGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var lastSyncLabel = new Label
            {
                FontSize = StaticResource<double>("MicroFontSize"),
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White,
                HorizontalTextAlignment = TextAlignment.Center
            };
            lastSyncLabel.SetBinding(Label.TextProperty, "LastSync");
            lastSyncLabel.SetBinding(VisualElement.IsVisibleProperty, "BeginSync");
            Grid.SetRow(lastSyncLabel, 1);
            Grid.SetColumn(lastSyncLabel, 0);
            AddTap(lastSyncLabel, "TapCommand_img_ultima");
            bottomGrid.Children.Add(lastSyncLabel);

            var progressLabel = new Label { Text = "" };
            progressLabel.SetBinding(VisualElement.IsVisibleProperty, "IsBusySync");
            progressLabel.FontSize = StaticResource<double>("MicroFontSize");
            progressLabel.HorizontalOptions = LayoutOptions.Center;
            progressLabel.TextColor = StaticResource<Color>("KangarooBaseColor1");
            Grid.SetRow(progressLabel, 1);
            Grid.SetColumn(progressLabel, 0);
            progressLabel.HorizontalTextAlignment = TextAlignment.Center;
            AddTap(progressLabel, "TapCommand_img_ultima");
            var progressSpan = new Span();
            progressSpan.SetBinding(Span.TextProperty, "progress");
            var progressText = new FormattedString();
            progressText.Spans.Add(progressSpan);
            progressText.Spans.Add(new Span { Text = "%" });
            progressLabel.FormattedText = progressText;
            bottomGrid.Children.Add(progressLabel);

            var syncFailedLabel = new Label { Text = "Sinc. Fallida" };
            syncFailedLabel.SetBinding(VisualElement.IsVisibleProperty, "CompleteWithError");
            syncFailedLabel.FontSize = StaticResource<double>("MicroFontSize");
            syncFailedLabel.HorizontalOptions = LayoutOptions.Center;
            syncFailedLabel.TextColor = Color.White;
            Grid.SetRow(syncFailedLabel, 1);
            Grid.SetColumn(syncFailedLabel, 0);
            syncFailedLabel.HorizontalTextAlignment = TextAlignment.Center;
            AddTap(syncFailedLabel, "TapCommand_img_ultima");
            bottomGrid.Children.Add(syncFailedLabel);

            var locationsLabel = new Label { Text = "Ubicaciones" };
            locationsLabel.SetBinding(VisualElement.IsVisibleProperty, "Location");
            locationsLabel.FontSize = StaticResource<double>("MicroFontSize");
            locationsLabel.TextColor = Color.White;
            Grid.SetRow(locationsLabel, 1);
            Grid.SetColumn(locationsLabel, 1);
            locationsLabel.HorizontalTextAlignment = TextAlignment.Center;
            bottomGrid.Children.Add(locationsLabel);

            var planLabel = new Label { Text = "Plan" };
            planLabel.SetBinding(VisualElement.IsVisibleProperty, "Plan");
            planLabel.FontSize = StaticResource<double>("MicroFontSize");
            planLabel.TextColor = Color.White;
            Grid.SetRow(planLabel, 1);
            Grid.SetColumn(planLabel, 2);
            planLabel.HorizontalTextAlignment = TextAlignment.Center;
            bottomGrid.Children.Add(planLabel);

            var newCustomerLabel = new Label { Text = "Nuevo Cliente" };
            newCustomerLabel.FontSize = StaticResource<double>("MicroFontSize");
            newCustomerLabel.SetBinding(VisualElement.IsVisibleProperty, "EnableCustomerNew");
            newCustomerLabel.TextColor = Color.White;
            Grid.SetRow(newCustomerLabel, 1);
            Grid.SetColumn(newCustomerLabel, 3);
            newCustomerLabel.HorizontalTextAlignment = TextAlignment.Center;
            bottomGrid.Children.Add(newCustomerLabel);

            var syncIcon = new Image
            {
                IsAnimationPlaying = true,
                Aspect = Aspect.AspectFit,
                WidthRequest = 42,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.End
            };
            syncIcon.SetBinding(Image.SourceProperty, "syncicon");
            Grid.SetRow(syncIcon, 0);
            Grid.SetColumn(syncIcon, 0);
            AddTap(syncIcon, "TapCommand_img_ultima");
            bottomGrid.Children.Add(syncIcon);

            var locationsIcon = new Image
            {
                Source = "loc.png",
                Aspect = Aspect.AspectFit,
                WidthRequest = 42,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            locationsIcon.SetBinding(VisualElement.IsVisibleProperty, "Location");
            Grid.SetRow(locationsIcon, 0);
            Grid.SetColumn(locationsIcon, 1);
            AddTap(locationsIcon, "TapCommand_img_ubicaciones");
            bottomGrid.Children.Add(locationsIcon);

            var planIcon = new Image
            {
                Source = "plan.png",
                Aspect = Aspect.AspectFit,
                WidthRequest = 42,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            planIcon.SetBinding(VisualElement.IsVisibleProperty, "Plan");
            Grid.SetRow(planIcon, 0);
            Grid.SetColumn(planIcon, 2);
            AddTap(planIcon, "TapCommand_img_plan");
            bottomGrid.Children.Add(planIcon);

            var newCustomerIcon = new Image();
            newCustomerIcon.SetBinding(VisualElement.IsVisibleProperty, "EnableCustomerNew");
            newCustomerIcon.Source = "newCustomer.png";
            newCustomerIcon.Aspect = Aspect.AspectFit;
            newCustomerIcon.WidthRequest = 42;
            Grid.SetRow(newCustomerIcon, 0);
            Grid.SetColumn(newCustomerIcon, 3);
            newCustomerIcon.HorizontalOptions = LayoutOptions.Center;
            newCustomerIcon.VerticalOptions = LayoutOptions.Center;
            AddTap(newCustomerIcon, "NewCommand");
            bottomGrid.Children.Add(newCustomerIcon);

            mainGrid.Children.Add(bottomGrid);
            rootGrid.Children.Add(mainGrid);

            page = this;
            RegisterName(nameScope, "page", this);
            RegisterName(nameScope, "popupLayout", popupLayout);
            RegisterName(nameScope, "GRidCustOme", GRidCustOme);
            RegisterName(nameScope, "image1", image1);
            RegisterName(nameScope, "theImage", theImage);
            RegisterName(nameScope, "segmentedControl", segmentedControl);
            RegisterName(nameScope, "imagep", imagep);

            popupLayout.Content = rootGrid;
            Content = popupLayout;
        }

        /// <summary>
        /// Page resources win over application resources, so a key added earlier in
        /// InitializeComponent shadows an app-wide one. An OnPlatform value is converted to the
        /// current platform's value.
        /// </summary>
        private T StaticResource<T>(string key)
        {
            object value;
            if (!Resources.TryGetValue(key, out value))
            {
                // The application dictionary's indexer throws if the key is missing there too.
                value = Application.Current.Resources[key];
            }
            if (value is OnPlatform<T> onPlatform)
            {
                // The implicit conversion returns the value for the running platform; for example,
                // textSize gives 13 on Android and 14 on iOS.
                return onPlatform;
            }
            // Throws InvalidCastException if the stored value is another type, such as a Color key
            // read as double.
            return (T)value;
        }

        /// <summary>
        /// Other covers idioms such as TV or watch. Example: ByIdiom(30, 70, 70, 30) gives 70 on a
        /// tablet.
        /// </summary>
        private static double ByIdiom(double phone, double tablet, double desktop, double other)
        {
            switch (Device.Idiom)
            {
                case TargetIdiom.Phone:
                    return phone;
                case TargetIdiom.Tablet:
                    return tablet;
                case TargetIdiom.Desktop:
                    return desktop;
                default:
                    return other;
            }
        }

        /// <summary>
        /// The command resolves against the inherited binding context, so the tap does nothing
        /// while that path is missing.
        /// </summary>
        private static void AddTap(View view, string commandPath)
        {
            var tap = new TapGestureRecognizer();
            tap.SetBinding(TapGestureRecognizer.CommandProperty, commandPath);
            view.GestureRecognizers.Add(tap);
        }

        private static void RegisterName(INameScope scope, string name, Element element)
        {
            // The scope accepts each name only once.
            scope.RegisterName(name, element);
            // An existing StyleId is kept, so only unnamed elements take the registered name.
            if (element.StyleId == null)
            {
                element.StyleId = name;
            }
        }




        /// <summary>
        /// Returning true after starting logout stops the platform's own back navigation. The
        /// logout task is not awaited.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (popupLayout.IsOpen == true)
            {
                // The popup is open at this point, so toggling closes it, and returning true
                // consumes the back press.
                popupLayout.IsOpen = !popupLayout.IsOpen;
                return true;
            }

            else
            {
                // The cast throws if BindingContext is not a CustomerHomeViewModel.
                _ = ((CustomerHomeViewModel)BindingContext).Logout();
                return true;
            }
        }

        private void ListView_ItemTapped_1(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {

        }

        /// <summary>
        /// e.Index follows the segment order: 0 Activos, 1 Nuevos, 2 Inactivos.
        /// </summary>
        private void Handle_SelectionChanged(object sender, Syncfusion.XForms.Buttons.SelectionChangedEventArgs e)
        {
            ((CustomerHomeViewModel)BindingContext).SelectedIndex = e.Index;
        }
    }
}
