// Stand-in for Syncfusion's SfExpander (Syncfusion.XForms.Expander): a header above a content that shows only
// while IsExpanded; tapping the header toggles it, and each change raises Expanded or Collapsed.
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Expander
{
    public enum DynamicSizeMode { Content }

    public enum IconPosition { None }

    public class ExpandedAndCollapsedEventArgs : EventArgs
    {
    }

    public class SfExpander : StackLayout
    {
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(View), typeof(SfExpander), null,
            propertyChanged: (b, o, n) => ((SfExpander)b).headerBox.Content = (View)n);
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfExpander), null,
            propertyChanged: (b, o, n) => ((SfExpander)b).contentBox.Content = (View)n);
        public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(SfExpander), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfExpander)b).OnIsExpandedChanged());
        public static readonly BindableProperty HeaderBackgroundColorProperty = BindableProperty.Create(nameof(HeaderBackgroundColor), typeof(Color), typeof(SfExpander), Color.Default,
            propertyChanged: (b, o, n) => ((SfExpander)b).headerBox.BackgroundColor = (Color)n);
        /// <summary>
        /// IconColor, HeaderIconPosition and DynamicSizeMode are only stored in this stub. It draws
        /// no header icon and shows or hides the content at once, where Syncfusion's expander draws
        /// an expand icon and animates the change.
        /// </summary>
        public static readonly BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(SfExpander), Color.Default);
        public static readonly BindableProperty HeaderIconPositionProperty = BindableProperty.Create(nameof(HeaderIconPosition), typeof(IconPosition), typeof(SfExpander), IconPosition.None);
        public static readonly BindableProperty DynamicSizeModeProperty = BindableProperty.Create(nameof(DynamicSizeMode), typeof(DynamicSizeMode), typeof(SfExpander), DynamicSizeMode.Content);

        readonly ContentView headerBox = new ContentView();
        readonly ContentView contentBox = new ContentView { IsVisible = false };

        public SfExpander()
        {
            Spacing = 0;
            headerBox.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => IsExpanded = !IsExpanded) });
            Children.Add(headerBox);
            Children.Add(contentBox);
        }

        public event EventHandler<ExpandedAndCollapsedEventArgs> Expanded;
        public event EventHandler<ExpandedAndCollapsedEventArgs> Collapsed;

        public View Header { get => (View)GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public bool IsExpanded { get => (bool)GetValue(IsExpandedProperty); set => SetValue(IsExpandedProperty, value); }
        public Color HeaderBackgroundColor { get => (Color)GetValue(HeaderBackgroundColorProperty); set => SetValue(HeaderBackgroundColorProperty, value); }
        public Color IconColor { get => (Color)GetValue(IconColorProperty); set => SetValue(IconColorProperty, value); }
        public IconPosition HeaderIconPosition { get => (IconPosition)GetValue(HeaderIconPositionProperty); set => SetValue(HeaderIconPositionProperty, value); }
        public DynamicSizeMode DynamicSizeMode { get => (DynamicSizeMode)GetValue(DynamicSizeModeProperty); set => SetValue(DynamicSizeModeProperty, value); }

        void OnIsExpandedChanged()
        {
            contentBox.IsVisible = IsExpanded;
            (IsExpanded ? Expanded : Collapsed)?.Invoke(this, new ExpandedAndCollapsedEventArgs());
        }
    }
}
