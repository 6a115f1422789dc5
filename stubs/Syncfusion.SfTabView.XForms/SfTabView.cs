// Stand-in for Syncfusion's SfTabView and SfTabItem (Syncfusion.XForms.TabView): a row of header buttons, one
// per tab item, above the items' contents; only the selected tab's content is visible. Tapping a header or
// setting SelectedIndex switches the tab and raises SelectionChanged.
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace Syncfusion.XForms.TabView
{
    public enum SelectionIndicatorPosition { Top, Bottom }

    public class SelectionIndicatorSettings
    {
        public Color Color { get; set; }
        public SelectionIndicatorPosition Position { get; set; }
        public int AnimationDuration { get; set; }
        public double StrokeThickness { get; set; }
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public int Index { get; internal set; }
    }

    [ContentProperty(nameof(Content))]
    public class SfTabItem : BindableObject
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(SfTabItem), null);
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfTabItem), null);
        /// <summary>
        /// SelectionColor and the TitleFont properties have no effect here, because each header is
        /// a plain Button that shows only Title. Syncfusion's control styles its header text with
        /// them.
        /// </summary>
        public static readonly BindableProperty SelectionColorProperty = BindableProperty.Create(nameof(SelectionColor), typeof(Color), typeof(SfTabItem), Color.Default);
        public static readonly BindableProperty TitleFontColorProperty = BindableProperty.Create(nameof(TitleFontColor), typeof(Color), typeof(SfTabItem), Color.Default);
        public static readonly BindableProperty TitleFontSizeProperty = BindableProperty.Create(nameof(TitleFontSize), typeof(double), typeof(SfTabItem), 14d);
        public static readonly BindableProperty TitleFontAttributesProperty = BindableProperty.Create(nameof(TitleFontAttributes), typeof(FontAttributes), typeof(SfTabItem), FontAttributes.None);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public Color SelectionColor { get => (Color)GetValue(SelectionColorProperty); set => SetValue(SelectionColorProperty, value); }
        public Color TitleFontColor { get => (Color)GetValue(TitleFontColorProperty); set => SetValue(TitleFontColorProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double TitleFontSize { get => (double)GetValue(TitleFontSizeProperty); set => SetValue(TitleFontSizeProperty, value); }
        public FontAttributes TitleFontAttributes { get => (FontAttributes)GetValue(TitleFontAttributesProperty); set => SetValue(TitleFontAttributesProperty, value); }
    }

    public class TabItemCollection : ObservableCollection<SfTabItem>
    {
    }

    [ContentProperty(nameof(Items))]
    public class SfTabView : StackLayout
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(SfTabView), 0, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfTabView)b).OnSelectedIndexChanged());
        public static readonly BindableProperty SelectionIndicatorSettingsProperty = BindableProperty.Create(nameof(SelectionIndicatorSettings), typeof(SelectionIndicatorSettings), typeof(SfTabView), null);
        public static readonly BindableProperty TabHeaderBackgroundColorProperty = BindableProperty.Create(nameof(TabHeaderBackgroundColor), typeof(Color), typeof(SfTabView), Color.Default);
        public static readonly BindableProperty VisibleHeaderCountProperty = BindableProperty.Create(nameof(VisibleHeaderCount), typeof(int), typeof(SfTabView), 0);
        /// <summary>
        /// The selection indicator settings, header background, visible header count and swiping
        /// are stored but ignored in this stub. Syncfusion's control draws the indicator and header
        /// row from them and changes tabs on a swipe while EnableSwiping is true.
        /// </summary>
        public static readonly BindableProperty EnableSwipingProperty = BindableProperty.Create(nameof(EnableSwiping), typeof(bool), typeof(SfTabView), true);

        readonly StackLayout headers = new StackLayout { Orientation = StackOrientation.Horizontal };

        public SfTabView()
        {
            Children.Add(headers);
            Items.CollectionChanged += (s, e) => Rebuild();
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public TabItemCollection Items { get; } = new TabItemCollection();

        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public SelectionIndicatorSettings SelectionIndicatorSettings { get => (SelectionIndicatorSettings)GetValue(SelectionIndicatorSettingsProperty); set => SetValue(SelectionIndicatorSettingsProperty, value); }
        public Color TabHeaderBackgroundColor { get => (Color)GetValue(TabHeaderBackgroundColorProperty); set => SetValue(TabHeaderBackgroundColorProperty, value); }
        public int VisibleHeaderCount { get => (int)GetValue(VisibleHeaderCountProperty); set => SetValue(VisibleHeaderCountProperty, value); }
        public bool EnableSwiping { get => (bool)GetValue(EnableSwipingProperty); set => SetValue(EnableSwipingProperty, value); }

        // Children: the header row, then one box per tab item holding its content.
        void Rebuild()
        {
            headers.Children.Clear();
            while (Children.Count > 1)
            {
                ((ContentView)Children[1]).Content = null;
                Children.RemoveAt(1);
            }
            for (int i = 0; i < Items.Count; i++)
            {
                int index = i;
                SfTabItem item = Items[i];
                item.PropertyChanged -= OnItemChanged;
                item.PropertyChanged += OnItemChanged;
                var header = new Button { Text = item.Title };
                header.Clicked += (s, e) => SelectedIndex = index;
                headers.Children.Add(header);
                Children.Add(new ContentView { Content = item.Content });
            }
            ShowSelected();
        }

        void OnItemChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SfTabItem.Content) || e.PropertyName == nameof(SfTabItem.Title))
                Rebuild();
        }

        void ShowSelected()
        {
            for (int i = 1; i < Children.Count; i++)
                Children[i].IsVisible = i - 1 == SelectedIndex;
        }

        void OnSelectedIndexChanged()
        {
            ShowSelected();
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs { Index = SelectedIndex });
        }
    }
}
