// Stand-in for ExpandableView (namespace Expandable): a StackLayout showing PrimaryView and, while expanded,
// the SecondaryView built from SecondaryViewTemplate. A tap on the primary view toggles it; toggling an
// existing secondary view raises StatusChanged (Expanding then Expanded, or Collapsing then Collapsed).
using System;
using Xamarin.Forms;

namespace Expandable
{
    public enum ExpandStatus
    {
        Collapsing,
        Collapsed,
        Expanding,
        Expanded
    }

    public class StatusChangedEventArgs : EventArgs
    {
        public StatusChangedEventArgs(ExpandStatus status)
        {
            Status = status;
        }

        public ExpandStatus Status { get; }
    }

    public class ExpandableView : StackLayout
    {
        public static readonly BindableProperty PrimaryViewProperty =
            BindableProperty.Create(nameof(PrimaryView), typeof(View), typeof(ExpandableView),
                propertyChanged: (b, o, n) => ((ExpandableView)b).SetPrimaryView((View)o, (View)n));

        public static readonly BindableProperty SecondaryViewTemplateProperty =
            BindableProperty.Create(nameof(SecondaryViewTemplate), typeof(DataTemplate), typeof(ExpandableView),
                propertyChanged: (b, o, n) => ((ExpandableView)b).BuildSecondaryView());

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(ExpandableView), false,
                propertyChanged: (b, o, n) => ((ExpandableView)b).Toggle((bool)n));

        public static readonly BindableProperty IsTouchToExpandEnabledProperty =
            BindableProperty.Create(nameof(IsTouchToExpandEnabled), typeof(bool), typeof(ExpandableView), true);

        /// <summary>
        /// ExpandAnimationLength is stored but never read in this stub. Toggle shows or hides the
        /// secondary view at once, while the package animates the secondary view's height over this
        /// many milliseconds.
        /// </summary>
        public static readonly BindableProperty ExpandAnimationLengthProperty =
            BindableProperty.Create(nameof(ExpandAnimationLength), typeof(uint), typeof(ExpandableView), 250u);

        public static readonly BindableProperty SecondaryViewHeightRequestProperty =
            BindableProperty.Create(nameof(SecondaryViewHeightRequest), typeof(double), typeof(ExpandableView), -1.0,
                propertyChanged: (b, o, n) => ((ExpandableView)b).ForceUpdateSize());

        private readonly TapGestureRecognizer tap = new TapGestureRecognizer();

        public ExpandableView()
        {
            Spacing = 0;
            tap.Tapped += (s, e) =>
            {
                if (IsTouchToExpandEnabled)
                {
                    IsExpanded = !IsExpanded;
                }
            };
        }

        public event EventHandler<StatusChangedEventArgs> StatusChanged;

        public View PrimaryView
        {
            get => (View)GetValue(PrimaryViewProperty);
            set => SetValue(PrimaryViewProperty, value);
        }

        public DataTemplate SecondaryViewTemplate
        {
            get => (DataTemplate)GetValue(SecondaryViewTemplateProperty);
            set => SetValue(SecondaryViewTemplateProperty, value);
        }

        public View SecondaryView { get; private set; }

        public bool IsExpanded
        {
            get => (bool)GetValue(IsExpandedProperty);
            set => SetValue(IsExpandedProperty, value);
        }

        public bool IsTouchToExpandEnabled
        {
            get => (bool)GetValue(IsTouchToExpandEnabledProperty);
            set => SetValue(IsTouchToExpandEnabledProperty, value);
        }

        public uint ExpandAnimationLength
        {
            get => (uint)GetValue(ExpandAnimationLengthProperty);
            set => SetValue(ExpandAnimationLengthProperty, value);
        }

        public double SecondaryViewHeightRequest
        {
            get => (double)GetValue(SecondaryViewHeightRequestProperty);
            set => SetValue(SecondaryViewHeightRequestProperty, value);
        }

        // Applies SecondaryViewHeightRequest to the secondary view and lays the view out again.
        public void ForceUpdateSize()
        {
            if (SecondaryView != null && SecondaryViewHeightRequest >= 0)
            {
                SecondaryView.HeightRequest = SecondaryViewHeightRequest;
            }
            InvalidateLayout();
        }

        private void SetPrimaryView(View oldView, View newView)
        {
            if (oldView != null)
            {
                oldView.GestureRecognizers.Remove(tap);
                Children.Remove(oldView);
            }
            if (newView != null)
            {
                newView.GestureRecognizers.Add(tap);
                Children.Insert(0, newView);
            }
        }

        private void BuildSecondaryView()
        {
            if (SecondaryView != null)
            {
                Children.Remove(SecondaryView);
            }
            SecondaryView = (View)SecondaryViewTemplate?.CreateContent();
            if (SecondaryView != null)
            {
                SecondaryView.IsVisible = IsExpanded;
                Children.Add(SecondaryView);
                ForceUpdateSize();
            }
        }

        private void Toggle(bool expand)
        {
            if (SecondaryView == null)
            {
                return;
            }
            StatusChanged?.Invoke(this, new StatusChangedEventArgs(expand ? ExpandStatus.Expanding : ExpandStatus.Collapsing));
            SecondaryView.IsVisible = expand;
            StatusChanged?.Invoke(this, new StatusChangedEventArgs(expand ? ExpandStatus.Expanded : ExpandStatus.Collapsed));
        }
    }
}
