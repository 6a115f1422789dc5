// Stand-in for Syncfusion's SfSegmentedControl (Syncfusion.XForms.Buttons): one button per item of
// ItemsSource; tapping one selects it, and every change of SelectedIndex raises SelectionChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public enum SegmentDisplayMode { Text, Image }

    public enum SelectionIndicatorPosition { Bottom }

    public class SelectionIndicatorSettings
    {
        public Color Color { get; set; }
        public double StrokeThickness { get; set; }
        public SelectionIndicatorPosition Position { get; set; }
        public int AnimationDuration { get; set; }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public int Index { get; internal set; }
        public object Value { get; internal set; }
        public object CurrentSelection { get; internal set; }
    }

    public class SfSegmentedControl : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfSegmentedControl), null,
            propertyChanged: (b, o, n) => ((SfSegmentedControl)b).Rebuild());
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfSegmentedControl), -1, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfSegmentedControl)b).OnSelectedIndexChanged((int)n));
        public static readonly BindableProperty SelectionIndicatorSettingsProperty = BindableProperty.Create(nameof(SelectionIndicatorSettings), typeof(SelectionIndicatorSettings), typeof(SfSegmentedControl), null);
        public static readonly BindableProperty DisplayModeProperty = BindableProperty.Create(nameof(DisplayMode), typeof(SegmentDisplayMode), typeof(SfSegmentedControl), SegmentDisplayMode.Text);
        public static readonly BindableProperty VisibleSegmentsCountProperty = BindableProperty.Create(nameof(VisibleSegmentsCount), typeof(int), typeof(SfSegmentedControl), 0);
        public static readonly BindableProperty SegmentHeightProperty = BindableProperty.Create(nameof(SegmentHeight), typeof(double), typeof(SfSegmentedControl), 0d);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(SfSegmentedControl), 0d);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfSegmentedControl), Color.Default);
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(SfSegmentedControl), Color.Default);
        public static readonly BindableProperty FontColorProperty = BindableProperty.Create(nameof(FontColor), typeof(Color), typeof(SfSegmentedControl), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(SfSegmentedControl), 14d);
        public static readonly BindableProperty SelectionTextColorProperty = BindableProperty.Create(nameof(SelectionTextColor), typeof(Color), typeof(SfSegmentedControl), Color.Default);

        readonly List<object> items = new List<object>();

        public SfSegmentedControl()
        {
            Orientation = StackOrientation.Horizontal;
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public SelectionIndicatorSettings SelectionIndicatorSettings { get => (SelectionIndicatorSettings)GetValue(SelectionIndicatorSettingsProperty); set => SetValue(SelectionIndicatorSettingsProperty, value); }
        public SegmentDisplayMode DisplayMode { get => (SegmentDisplayMode)GetValue(DisplayModeProperty); set => SetValue(DisplayModeProperty, value); }
        public int VisibleSegmentsCount { get => (int)GetValue(VisibleSegmentsCountProperty); set => SetValue(VisibleSegmentsCountProperty, value); }
        public double SegmentHeight { get => (double)GetValue(SegmentHeightProperty); set => SetValue(SegmentHeightProperty, value); }
        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }
        public Color FontColor { get => (Color)GetValue(FontColorProperty); set => SetValue(FontColorProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public Color SelectionTextColor { get => (Color)GetValue(SelectionTextColorProperty); set => SetValue(SelectionTextColorProperty, value); }

        void Rebuild()
        {
            items.Clear();
            Children.Clear();
            if (ItemsSource == null)
                return;
            foreach (object item in ItemsSource)
            {
                int index = items.Count;
                items.Add(item);
                // Each segment is a plain Button showing the item's text. The colours, sizes,
                // DisplayMode and SelectionIndicatorSettings are stored but never applied, unlike
                // Syncfusion's control, which draws segments and the selection indicator from
                // them.
                var segment = new Button { Text = item?.ToString() };
                segment.Clicked += (s, e) => SelectedIndex = index;
                Children.Add(segment);
            }
        }

        void OnSelectedIndexChanged(int index)
        {
            object value = index >= 0 && index < items.Count ? items[index] : null;
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs { Index = index, Value = value, CurrentSelection = value });
        }
    }
}
