/*
 * Sets up the application at startup: it subscribes pass-through handlers to the Settings events,
 * fills the app-wide resource dictionary in code, switches Android to resize the window for the
 * soft keyboard, creates a Ninject kernel for the content and user-setting services, starts their
 * requests and then shows the custom shell page. Many style values are picked at runtime by
 * platform or device idiom through two small generic helpers.
 */
using DrameVik.ViewModels.Others;
using DrameVik.Views.Appointments;
using DrameVik.Views.Establishments;
using DrameVik.Views.Opportunities;
using DrameVik.Views.Others;
using DrameVik.Views.Products;
using Ninject;
using VisitaVirtual.Services;
using DrameVik.SyncServices;
using DrameVik.Services;
using DrameVik.ViewModels.Tasks;
using DrameVik.Views.Others;
using DrameVik.Views.Products;
using DrameVik.Views.Establishments;
using DrameVik.Views.Tasks;
using DrameVik.Views.Reports;
using DrameVik.Views.Opportunities;
using Ninject;
using Plugin.Connectivity;
using Syncfusion.Licensing;
using VisitaVirtual.Services;

using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrameVik.Views;
using Syncfusion.Licensing;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Acr.UserDialogs;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using AndroidSpecific = Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace DrameVik
{
    public partial class App : Application
    {
        /// <summary>
        /// The Settings handlers are attached and Resources is filled before MainPage is assigned
        /// at the end.
        /// </summary>
        public App()
        {
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            Settings.PaginationEnabledTask += Settings_PaginationEnabledTask;
            Settings.PaginationLimitTask += Settings_PaginationLimitTask;
            Settings.PaginationEnabled += Settings_PaginationEnabled;
            Settings.PaginationLimit += Settings_PaginationLimit;
            Settings.EventTasksFilter += Settings_EventTasksFilter;
            Settings.TaskSortCriteria += Settings_TaskSortCriteria;

            InitializeComponent();
            SyncfusionLicenseProvider.RegisterLicense("YOUR_SYNCFUSION_LICENSE_KEY");
            // With Resize, the Android window shrinks when the keyboard opens instead of panning
            // the content.
            AndroidSpecific.Application.UseWindowSoftInputModeAdjust(Current.On<Xamarin.Forms.PlatformConfiguration.Android>(), AndroidSpecific.WindowSoftInputModeAdjust.Resize);
            IKernel kernel = new StandardKernel();
            app = this;
            ContentsService repository = new ContentsService(kernel);
            // The returned tasks are kept in locals but never awaited, so the constructor goes on
            // to set MainPage without waiting for either request.
            Task<int> result = repository.RequestContentsByType(null);
            UserSettingService userSetting = new UserSettingService(kernel);
            Task<int> value = userSetting.RegisterUserSetting();
            this.MainPage =  new DrameVik.Views.Others.CustomShellPage();
        }

        /// <summary>
        /// Entries must be added in this order, because later styles read earlier keys through
        /// resources[key], for example FontIconBase reads ShapesFlaticon; reading a key before it
        /// is added throws KeyNotFoundException, and adding a key twice throws ArgumentException.
        /// </summary>
        private void InitializeComponent()
        {
            ResourceDictionary resources = new ResourceDictionary();
            Resources = resources;

            resources.Add("AccentColor", Color.FromHex("#F17E3A"));
            resources.Add("BaseTextColor", Color.FromHex("#666666"));
            resources.Add("ListViewSelectedItemBackgroundColor", Color.FromHex("#44DA125F"));
            resources.Add("SplashBackgroundColor", Color.FromHex("#525ABB"));
            resources.Add("BackgroudHomeColor", Color.FromHex("#C3C3C3"));
            resources.Add("KangarooBaseColor1", Color.FromHex("#F68D2E"));
            resources.Add("KangarooBaseColor2", Color.FromHex("#FFA500"));
            resources.Add("InverseTextColor", Color.White);
            resources.Add("BrandColor", Color.FromHex("#AD1457"));
            resources.Add("BrandNameColor", Color.FromHex("#FFFFFF"));
            resources.Add("BaseLightTextColor", Color.FromHex("#7B7B7B"));
            resources.Add("OverImageTextColor", Color.FromHex("#FFFFFF"));
            resources.Add("EcommercePromoTextColor", Color.FromHex("#FFFFFF"));
            resources.Add("SocialHeaderTextColor", Color.FromHex("#666666"));
            resources.Add("ArticleHeaderBackgroundColor", Color.FromHex("#F1F3F5"));
            resources.Add("CustomNavBarTextColor", Color.FromHex("#FFFFFF"));
            resources.Add("ListViewItemTextColor", Color.FromHex("#666666"));
            resources.Add("AboutHeaderBackgroundColor", Color.FromHex("#FFFFFF"));
            resources.Add("BasePageColor", Color.FromHex("#FFFFFF"));
            resources.Add("BaseTabbedPageColor", Color.FromHex("#FAFAFA"));
            resources.Add("MainWrapperBackgroundColor", Color.FromHex("#EFEFEF"));
            resources.Add("backgroundColor", Color.FromHex("#EFEFEF"));
            resources.Add("CategoriesListIconColor", Color.FromHex("#55000000"));
            resources.Add("DashboardIconColor", Color.FromHex("#FFFFFF"));
            resources.Add("KangarooGray", Color.FromHex("#808080"));
            resources.Add("Button1Color", Color.FromHex("#14BEE8"));
            resources.Add("KangarooColor8", Color.FromHex("#F4A140"));
            resources.Add("KangarooColor0", Color.FromHex("#59DD00"));
            resources.Add("KangarooColor2", Color.FromHex("#3D8AE9"));
            resources.Add("KangarooColor1", Color.FromHex("#00EB7D"));
            resources.Add("KangarooColor3", Color.FromHex("#F23F39"));
            resources.Add("KangarooColor4", Color.FromHex("#E3D41B"));
            resources.Add("KangarooColor5", Color.FromHex("#13BEE9"));
            resources.Add("KangarooColor6", Color.FromHex("#32005A"));
            resources.Add("KangarooColor7", Color.FromHex("#8400B7"));
            resources.Add("KangarooColor9", Color.FromHex("#4B0375"));
            resources.Add("KangarooTitle", Color.FromHex("#3F3E3E"));
            resources.Add("KangarooSeparator", Color.FromHex("#DEDEE0"));
            resources.Add("KangarooCellLabel", Color.FromHex("#2A2A2B"));
            resources.Add("KangarooSearchButton", Color.FromHex("#59DC00"));
            resources.Add("KangarooBorderFilter", Color.FromHex("#61C8EA"));
            resources.Add("Profile", ImageSource.FromFile("profile.png"));
            resources.Add("SmallFontSize", 14d);
            resources.Add("KangarooTitleFontSize", 20d);
            resources.Add("MicroFontSize", 12d);
            resources.Add("NoteFontSize", 12d);
            resources.Add("CensoFontSize", 13d);

            Style customerNameStyle = new Style(typeof(Label));
            customerNameStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = PlatformValue(17d, 16d) });
            customerNameStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            customerNameStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = resources["KangarooCellLabel"] });
            resources.Add("CustomerNameStyle", customerNameStyle);

            resources.Add("ShapesFlaticon", PlatformValue("Flaticon.ttf#Flaticon", "Flaticon"));

            Style fontIconBase = new Style(typeof(Label));
            fontIconBase.Setters.Add(new Setter { Property = Label.FontFamilyProperty, Value = resources["ShapesFlaticon"] });
            resources.Add("FontIconBase", fontIconBase);

            Style dashboardItemTemplateIcon = new Style(typeof(Label)) { BasedOn = (Style)resources["FontIconBase"] };
            dashboardItemTemplateIcon.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = IdiomValue(45d, 55d) });
            dashboardItemTemplateIcon.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 1d });
            resources.Add("DashboardItemTemplateIcon", dashboardItemTemplateIcon);

            Style fontIcon = new Style(typeof(Label)) { BasedOn = (Style)resources["FontIconBase"] };
            fontIcon.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = IdiomValue(20d, 25d) });
            fontIcon.Setters.Add(new Setter { Property = VisualElement.OpacityProperty, Value = 1d });
            resources.Add("FontIcon", fontIcon);

            resources.Add("SampleFontSize", 12d);

            Style homeEventCell = new Style(typeof(Label));
            homeEventCell.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = PlatformValue(12d, 14d) });
            resources.Add("lblHomeEventCell2", homeEventCell);

            Style homeTotal = new Style(typeof(Label));
            homeTotal.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = PlatformValue(17d, 18d) });
            resources.Add("lblHomeTotal", homeTotal);

            resources.Add("MainWrapperPadding", IdiomValue(new Thickness(0d), new Thickness(100d, 0d, 100d, 0d)));
            resources.Add("SignInImagePhone", ImageSource.FromFile("register.jpg"));
            resources.Add("SignInImageTablet", ImageSource.FromFile("register_tablet.jpg"));
            resources.Add("Image5", ImageSource.FromFile("bg5.jpg"));

            Style signInBackgroundImage = new Style(typeof(Image));
            signInBackgroundImage.Setters.Add(new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFill });
            signInBackgroundImage.Setters.Add(new Setter { Property = Image.SourceProperty, Value = IdiomValue((ImageSource)resources["SignInImagePhone"], (ImageSource)resources["SignInImageTablet"]) });
            resources.Add("SignInBackgroundImage", signInBackgroundImage);

            Style backgroundImage5 = new Style(typeof(Image));
            backgroundImage5.Setters.Add(new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFill });
            backgroundImage5.Setters.Add(new Setter { Property = Image.SourceProperty, Value = IdiomValue((ImageSource)resources["Image5"], (ImageSource)resources["Image5"]) });
            resources.Add("BackgroundImage5", backgroundImage5);

            resources.Add("ThisScale", 0.7);

            Style customerField = new Style(typeof(Label));
            customerField.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = PlatformValue(15d, 15d) });
            customerField.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#9B9B9B") });
            resources.Add("labelCustomerField", customerField);

            Style customerValue = new Style(typeof(Label));
            customerValue.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = PlatformValue(15d, 15d) });
            customerValue.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#4A4A4A") });
            resources.Add("labelCustomerValue", customerValue);

            Style entryCustomerField = new Style(typeof(Entry));
            entryCustomerField.Setters.Add(new Setter { Property = Entry.FontSizeProperty, Value = PlatformValue(16d, 16d) });
            entryCustomerField.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = Color.FromHex("#4A4A4A") });
            resources.Add("entryCustomerField", entryCustomerField);

            Style customerTitle = new Style(typeof(Label));
            customerTitle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = PlatformValue(20d, 20d) });
            customerTitle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#3D8AE9") });
            customerTitle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            customerTitle.Setters.Add(new Setter { Property = Label.HorizontalTextAlignmentProperty, Value = TextAlignment.Start });
            resources.Add("LabelCustomerTitle", customerTitle);

            resources.Add("EntryPlaceholderColor1", Color.FromHex("#DEDEE0"));
            resources.Add("ForegroundTextColor1", Color.FromHex("#4A4A4A"));
            resources.Add("BorderBackgroundColor1", Color.FromHex("#20FFFFFF"));
            resources.Add("BorderColor1", Color.FromHex("#14BFE8"));

            Style entryStyle = new Style(typeof(Entry));
            entryStyle.Setters.Add(new Setter { Property = Entry.PlaceholderColorProperty, Value = resources["EntryPlaceholderColor1"] });
            entryStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
            entryStyle.Setters.Add(new Setter { Property = Entry.TextColorProperty, Value = resources["ForegroundTextColor1"] });
            entryStyle.Setters.Add(new Setter { Property = Entry.FontSizeProperty, Value = 16d });
            entryStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(10d, 0d, 0d, 0d) });
            entryStyle.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 40d });
            entryStyle.Setters.Add(new Setter { Property = View.VerticalOptionsProperty, Value = LayoutOptions.Center });
            entryStyle.Setters.Add(new Setter { Property = Entry.ReturnTypeProperty, Value = ReturnType.Done });
            resources.Add("EntryStyle1", entryStyle);

            Style borderStyle = new Style(typeof(SfBorder));
            borderStyle.Setters.Add(new Setter { Property = SfBorder.BackgroundColorProperty, Value = resources["BorderBackgroundColor1"] });
            borderStyle.Setters.Add(new Setter { Property = SfBorder.BorderColorProperty, Value = resources["KangarooBaseColor2"] });
            borderStyle.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(20d) });
            borderStyle.Setters.Add(new Setter { Property = SfBorder.BorderWidthProperty, Value = 1d });
            resources.Add("SfBorderStyle1", borderStyle);

            Style categoryStyle = new Style(typeof(Label));
            categoryStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = PlatformValue(22d, 30d) });
            categoryStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = resources["KangarooGray"] });
            resources.Add("CategoryStyle", categoryStyle);

            Style customerSectionNameStyle = new Style(typeof(Label));
            customerSectionNameStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = PlatformValue(21d, 21d) });
            customerSectionNameStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            customerSectionNameStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = resources["KangarooColor2"] });
            resources.Add("CustomerSectionNameStyle", customerSectionNameStyle);

            resources.Add("AddButton", CreateActionButtonStyle(resources["Button1Color"]));
            resources.Add("CancelButton", CreateActionButtonStyle(resources["KangarooColor3"]));
            resources.Add("SaveBotton", CreateActionButtonStyle(resources["KangarooColor2"]));
            resources.Add("Save2Botton", CreateActionButtonStyle(resources["KangarooBaseColor2"]));
            resources.Add("Cancel2Botton", CreateActionButtonStyle(resources["KangarooBaseColor1"]));

            Style sortItem = new Style(typeof(SfButton));
            sortItem.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = resources["KangarooColor2"] });
            sortItem.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = Color.White });
            sortItem.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = PlatformValue(13d, 14d) });
            sortItem.Setters.Add(new Setter { Property = SfButton.FontAttributesProperty, Value = PlatformValue(FontAttributes.None, FontAttributes.Bold) });
            resources.Add("SortItem", sortItem);

            Style calendarFilterButton = new Style(typeof(SfButton));
            calendarFilterButton.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = resources["KangarooColor2"] });
            calendarFilterButton.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = Color.Transparent });
            calendarFilterButton.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = PlatformValue(12d, 12d) });
            calendarFilterButton.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = PlatformValue(40d, 40d) });
            resources.Add("CalendarFilterButton", calendarFilterButton);
        }

        /// <summary>
        /// Builds the shared action-button style: only the background varies, while white text,
        /// size 13 and a 90 by 30 request are fixed.
        /// </summary>
        private static Style CreateActionButtonStyle(object backgroundColor)
        {
            Style style = new Style(typeof(SfButton));
            style.Setters.Add(new Setter { Property = SfButton.TextColorProperty, Value = Color.White });
            style.Setters.Add(new Setter { Property = SfButton.BackgroundColorProperty, Value = backgroundColor });
            style.Setters.Add(new Setter { Property = SfButton.FontSizeProperty, Value = 13d });
            style.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 90d });
            style.Setters.Add(new Setter { Property = SfBorder.CornerRadiusProperty, Value = new Thickness(15d) });
            style.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 30d });
            return style;
        }

        /// <summary>
        /// Returns the Android argument on Android and the iOS argument on iOS; any other platform
        /// gets default(T), so PlatformValue(17d, 16d) yields 0 there and a reference type yields
        /// null.
        /// </summary>
        private static T PlatformValue<T>(T android, T iOS)
        {
            if (Device.RuntimePlatform == Device.Android)
                return android;
            if (Device.RuntimePlatform == Device.iOS)
                return iOS;
            return default(T);
        }

        /// <summary>
        /// Same rule by idiom: desktop or TV gets default(T), so MainWrapperPadding becomes a zero
        /// Thickness and the sign-in image source becomes null.
        /// </summary>
        private static T IdiomValue<T>(T phone, T tablet)
        {
            if (Device.Idiom == TargetIdiom.Phone)
                return phone;
            if (Device.Idiom == TargetIdiom.Tablet)
                return tablet;
            return default(T);
        }

        /// <summary>
        /// Returns the argument unchanged, like the other Settings handlers in this class.
        /// </summary>
        private bool Settings_EventTasksFilter(bool isEnabled)
        {
            return isEnabled;
        }

        private int Settings_PaginationLimitTask(int limit)
        {
            return limit;
        }

        private bool Settings_PaginationEnabledTask(bool isEnabled)
        {
            return isEnabled;
        }

        /// <summary>
        /// Dismisses any loading indicator still showing from UserDialogs when the app starts.
        /// </summary>
        protected override void OnStart()
        {
            UserDialogs.Instance.HideLoading();
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
        private int Settings_PaginationLimit(int limit)
        {
            return limit;
        }
        private bool Settings_PaginationEnabled(bool isEnabled)
        {
            return isEnabled;
        }



    }
}
