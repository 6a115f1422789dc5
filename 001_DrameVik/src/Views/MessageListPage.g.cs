using System.Collections.Generic;
using Syncfusion.XForms.BadgeView;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DrameVik.Views
{
    public partial class MessageListPage : ContentPage
    {
        private sealed partial class MessageItemTemplate
        {
            internal object LoadDataTemplate()
            {
                var grid = new Grid();
                var nameScope = new NameScope();
                NameScope.SetNameScope(grid, nameScope);
                ((INameScope)nameScope).RegisterName("grid", grid);
                if (grid.StyleId == null)
                {
                    grid.StyleId = "grid";
                }
                grid.RowSpacing = 0d;
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1d) });

                var contentGrid = new Grid();
                contentGrid.RowSpacing = 0d;
                contentGrid.Margin = new Thickness(0d, 5d, 0d, 0d);
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.7d, GridUnitType.Star) });
                contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3d, GridUnitType.Star) });

                var leftGrid = new Grid();
                Grid.SetRow(leftGrid, 0);
                Grid.SetColumn(leftGrid, 0);
                leftGrid.RowSpacing = 3d;
                leftGrid.Padding = new Thickness(10d, 0d, 0d, 0d);
                leftGrid.VerticalOptions = LayoutOptions.Start;
                leftGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                leftGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                leftGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var headerStack = new StackLayout();
                Grid.SetRow(headerStack, 0);
                headerStack.Spacing = 0d;
                headerStack.Orientation = StackOrientation.Horizontal;

                var unreadDot = new Button();
                Grid.SetColumn(unreadDot, 0);
                unreadDot.BackgroundColor = (Color)FindResource("KangarooColor1");
                unreadDot.WidthRequest = 8d;
                unreadDot.HeightRequest = 8d;
                unreadDot.BorderRadius = 4;
                unreadDot.VerticalOptions = LayoutOptions.Center;
                unreadDot.HorizontalOptions = LayoutOptions.Center;
                unreadDot.SetBinding(VisualElement.IsVisibleProperty, new Binding("ReadDate", converter: (IValueConverter)FindResource("MessageReadConverter")));
                headerStack.Children.Add(unreadDot);

                var subjectLabel = new Label();
                subjectLabel.LineBreakMode = LineBreakMode.NoWrap;
                subjectLabel.TextColor = Color.Black;
                subjectLabel.SetBinding(Label.TextProperty, "Subject");
                subjectLabel.FontSize = PlatformFontSize(16d, 18d, 20d);
                headerStack.Children.Add(subjectLabel);
                leftGrid.Children.Add(headerStack);

                var typeLabel = new Label();
                typeLabel.LineBreakMode = LineBreakMode.NoWrap;
                typeLabel.TextColor = Color.Black;
                typeLabel.SetBinding(Label.TextProperty, "Type");
                Grid.SetRow(typeLabel, 1);
                typeLabel.FontSize = PlatformFontSize(12d, 14d, 12d);
                leftGrid.Children.Add(typeLabel);

                var contentLabel = new Label();
                Grid.SetRow(contentLabel, 2);
                Grid.SetColumn(contentLabel, 0);
                contentLabel.TextColor = new Color(0.46666666865348816, 0.46666666865348816, 0.46666666865348816, 1d);
                contentLabel.LineBreakMode = LineBreakMode.NoWrap;
                contentLabel.SetBinding(Label.TextProperty, "Content");
                contentLabel.FontSize = PlatformFontSize(12d, 14d, 12d);
                leftGrid.Children.Add(contentLabel);
                contentGrid.Children.Add(leftGrid);

                var rightGrid = new Grid();
                Grid.SetRow(rightGrid, 0);
                Grid.SetColumn(rightGrid, 1);
                rightGrid.RowSpacing = 1d;
                rightGrid.VerticalOptions = LayoutOptions.Start;
                rightGrid.Margin = new Thickness(0d, 3d, 0d, 0d);
                rightGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.4d, GridUnitType.Star) });
                rightGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.6d, GridUnitType.Star) });

                var sendDateLabel = new Label();
                sendDateLabel.LineBreakMode = LineBreakMode.NoWrap;
                Grid.SetRow(sendDateLabel, 0);
                sendDateLabel.Margin = new Thickness(0d, 0d, 0d, 0d);
                sendDateLabel.HorizontalOptions = LayoutOptions.Center;
                sendDateLabel.VerticalOptions = LayoutOptions.Start;
                sendDateLabel.TextColor = new Color(0d, 0.48627451062202454, 0.9333333373069763, 1d);
                sendDateLabel.SetBinding(Label.TextProperty, "SendDateDescription");
                sendDateLabel.FontSize = PlatformFontSize(11d, 13d, 12d);
                rightGrid.Children.Add(sendDateLabel);

                var priorityBadge = new SfBadgeView();
                priorityBadge.SetBinding(SfBadgeView.BadgeTextProperty, "PriorityDescription");
                Grid.SetRow(priorityBadge, 1);
                var badgeSetting = new BadgeSetting();
                badgeSetting.BadgeAnimation = BadgeAnimation.None;
                badgeSetting.SetBinding(BadgeSetting.BadgeTypeProperty, "BadgeType");
                priorityBadge.BadgeSettings = badgeSetting;
                rightGrid.Children.Add(priorityBadge);
                contentGrid.Children.Add(rightGrid);
                grid.Children.Add(contentGrid);

                var divider = new StackLayout();
                Grid.SetRow(divider, 1);
                divider.BackgroundColor = new Color(0.8941176533699036, 0.8941176533699036, 0.8941176533699036, 1d);
                divider.HeightRequest = 1d;
                grid.Children.Add(divider);
                return grid;
            }

            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var parent in parentValues)
                    {
                        if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        {
                            return value;
                        }
                    }
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                {
                    return appValue;
                }
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }

            private static double PlatformFontSize(double phone, double tablet, double desktop)
            {
                switch (Device.RuntimePlatform)
                {
                    case Device.Android:
                    case Device.iOS:
                    case Device.UWP:
                        return new OnIdiom<double> { Phone = phone, Tablet = tablet, Desktop = desktop };
                    default:
                        return 0d;
                }
            }
        }
    }
}
