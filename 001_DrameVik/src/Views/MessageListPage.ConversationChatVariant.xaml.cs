/*
 * Shows the conversation list page. Construction records a view-action location entry and then
 * sets the title. Tapping a conversation opens a chat popup for it, the add button hands off to
 * the bound view model, and the back button restores the main page. CreateMessageItemTemplate
 * supplies a list item layout built entirely in code: its views bind to each item's properties,
 * and colors, converters and font sizes come from FindResource and IdiomFontSize.
 */
using System;
using System.Threading;
using TabView = Syncfusion.XForms.TabView.SfTabView;
using Xamarin.Forms;
using DrameVik.ViewModels;
using DrameVik.Helper;

using Rg.Plugins.Popup.Extensions;
using DrameVik.Views.PopPages;
using DrameVik.Service.ServiceReport;
using Realms;
using Xamarin.Essentials;
using DrameVik.Models.ServiceReport;
using DrameVik.Services;
using Microsoft.AppCenter.Crashes;
using Syncfusion.XForms.BadgeView;

namespace DrameVik.Views
{
    public partial class MessageListPage : ContentPage
    {
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();
        public MessageListPage()
        {
            InitializeComponent();
            // Must be assigned before OnInitial runs, because OnInitial uses it straight away.
            m_locationRepository = new HandleLocationService();
            try
            {
                // The task is discarded without awaiting, so the constructor returns before the
                // location entry is stored and before the title is set.
                _ = OnInitial();
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        public async System.Threading.Tasks.Task OnInitial()
        {
            // Builds an entry that marks this page as viewed (ViewAction) so the location service
            // can record it.
            var locationNotation = new LocationNotation(null, AppConst.CommunicationMessageListPage, MIUValue.ViewAction, true);
            await m_locationRepository.AddNewLocation(locationNotation);
            // The title is assigned only after AddNewLocation completes. If that call faults, the
            // title stays unset.
            Title = GlobalResource.Message;
        }


        private  void ListViewItem_Tapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // Only Conversation items open a chat. Taps on any other item data are ignored.
            if (e.ItemData is Conversation humanConversations)
            {
                // Gives up the UI thread's current time slice. The handler still runs
                // synchronously.
                Thread.Yield();
                var resetMessagePage = new PopPageChat
                {
                    ConversationId = humanConversations.Id,
                    IsRevertQuotation = eRevertQuotationState.RevertQuotation
                };
                 // The push is not awaited, so the handler returns while the popup is still
                 // opening. The popup receives the tapped conversation's Id and the
                 // RevertQuotation state.
                 Navigation.PushPopupAsync(resetMessagePage); ;
            }
        }



        /// <summary>
        /// Assumes the BindingContext is a ListViewModel. A different type throws
        /// InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        private void addbtn_Clicked(object sender, EventArgs e)
        {
            ((ListViewModel)BindingContext).NavigateCreateMesssage();
        }

        /// <summary>
        /// Returning true cancels the default back navigation, so the only effect is the main page
        /// restoring its own page.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            MainPage.Instance.RestorePage();
            return true;
        }

        /// <summary>
        /// The template calls CreateMessageItemView each time the list needs a new item view, so
        /// every item gets its own view tree.
        /// </summary>
        internal DataTemplate CreateMessageItemTemplate()
        {
            return new DataTemplate(CreateMessageItemView);
        }

        /// <summary>
        /// Layout: the outer grid has a star content row above a 1-unit separator row. The content
        /// is split 70/30 into an info column (subject, type and content rows) and a status column
        /// (send date over priority badge). All text comes from bindings to the item.
        /// </summary>
        private object CreateMessageItemView()
        {
            var grid = new Grid
            {
                StyleId = "grid",
                RowSpacing = 0
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Absolute) });

            var contentGrid = new Grid
            {
                RowSpacing = 0,
                Margin = new Thickness(0, 5, 0, 0)
            };
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.7, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(.3, GridUnitType.Star) });

            var infoGrid = new Grid
            {
                RowSpacing = 3,
                Padding = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.Start
            };
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            infoGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            Grid.SetColumn(infoGrid, 0);

            var subjectLayout = new StackLayout
            {
                Spacing = 1,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(subjectLayout, 0);

            var unreadDot = new Button
            {
                WidthRequest = 8,
                HeightRequest = 8,
                CornerRadius = 4,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            // The dot gets the resource color only when the key resolves to a Color. Otherwise it
            // keeps the default button background.
            if (FindResource("KangarooColor1") is Color dotColor)
            {
                unreadDot.BackgroundColor = dotColor;
            }
            Grid.SetColumn(unreadDot, 0);
            // The dot's visibility is derived from ReadDate. If MessageReadConverter is not found,
            // the binding is created without a converter.
            unreadDot.SetBinding(IsVisibleProperty, new Binding("ReadDate", converter: FindResource("MessageReadConverter") as IValueConverter));
            subjectLayout.Children.Add(unreadDot);

            var subjectLabel = new Label
            {
                LineBreakMode = LineBreakMode.NoWrap,
                TextColor = Color.Black,
                FontSize = IdiomFontSize(16, 18, 20)
            };
            subjectLabel.SetBinding(Label.TextProperty, "Subject");
            subjectLayout.Children.Add(subjectLabel);
            infoGrid.Children.Add(subjectLayout);

            var typeLabel = new Label
            {
                LineBreakMode = LineBreakMode.NoWrap,
                TextColor = Color.Black,
                FontSize = IdiomFontSize(12, 14, 12)
            };
            typeLabel.SetBinding(Label.TextProperty, "Type");
            Grid.SetRow(typeLabel, 1);
            infoGrid.Children.Add(typeLabel);

            var contentLabel = new Label
            {
                TextColor = Color.FromHex("#777777"),
                LineBreakMode = LineBreakMode.NoWrap,
                FontSize = IdiomFontSize(12, 14, 12)
            };
            Grid.SetRow(contentLabel, 2);
            Grid.SetColumn(contentLabel, 0);
            contentLabel.SetBinding(Label.TextProperty, "Content");
            infoGrid.Children.Add(contentLabel);
            contentGrid.Children.Add(infoGrid);

            var statusGrid = new Grid
            {
                RowSpacing = 1,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0, 3, 0, 0)
            };
            // Of the status column's height, 40% goes to the date and 60% to the badge.
            statusGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.4, GridUnitType.Star) });
            statusGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.6, GridUnitType.Star) });
            Grid.SetRow(statusGrid, 0);
            Grid.SetColumn(statusGrid, 1);

            var sendDateLabel = new Label
            {
                LineBreakMode = LineBreakMode.NoWrap,
                Margin = new Thickness(0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start,
                TextColor = Color.FromHex("#007CEE"),
                FontSize = IdiomFontSize(11, 13, 12)
            };
            Grid.SetRow(sendDateLabel, 0);
            sendDateLabel.SetBinding(Label.TextProperty, "SendDateDescription");
            statusGrid.Children.Add(sendDateLabel);

            // Badge text and badge type both bind to the item. Animation is switched off for every
            // badge.
            var priorityBadge = new SfBadgeView();
            priorityBadge.SetBinding(SfBadgeView.BadgeTextProperty, "PriorityDescription");
            Grid.SetRow(priorityBadge, 1);
            var badgeSetting = new BadgeSetting
            {
                BadgeAnimation = BadgeAnimation.None
            };
            badgeSetting.SetBinding(BadgeSetting.BadgeTypeProperty, "BadgeType");
            priorityBadge.BadgeSettings = badgeSetting;
            statusGrid.Children.Add(priorityBadge);
            contentGrid.Children.Add(statusGrid);
            grid.Children.Add(contentGrid);

            // The 1-unit-high grey strip fills the outer grid's absolute row and acts as the
            // divider between items.
            var separator = new StackLayout
            {
                BackgroundColor = Color.FromHex("#E4E4E4"),
                HeightRequest = 1
            };
            Grid.SetRow(separator, 1);
            grid.Children.Add(separator);

            return grid;
        }

        /// <summary>
        /// Looks in the page's resources first, then in the application's resources. When a key
        /// exists in both, the page value wins. When neither has it, the result is null, which
        /// callers handle by type check or `as` casts.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var pageValue))
            {
                return pageValue;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
            {
                return appValue;
            }
            return null;
        }

        /// <summary>
        /// Picks a font size by device idiom. For example, IdiomFontSize(16, 18, 20) returns 18 on
        /// a tablet. Any platform other than Android, iOS or UWP, or any idiom other than phone,
        /// tablet or desktop (such as TV or Watch), yields 0.
        /// </summary>
        private static double IdiomFontSize(double phone, double tablet, double desktop)
        {
            if (Device.RuntimePlatform != Device.Android && Device.RuntimePlatform != Device.iOS && Device.RuntimePlatform != Device.UWP)
            {
                return default(double);
            }
            switch (Device.Idiom)
            {
                case TargetIdiom.Phone:
                    return phone;
                case TargetIdiom.Tablet:
                    return tablet;
                case TargetIdiom.Desktop:
                    return desktop;
                default:
                    return default(double);
            }
        }
    }
}
