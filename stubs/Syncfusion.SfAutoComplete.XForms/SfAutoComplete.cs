// Stand-in for Syncfusion's SfAutoComplete (Syncfusion.SfAutoComplete.XForms): a text box (its first child)
// and, while text is typed, one label per matching item of DataSource (DisplayMemberPath shown; SuggestionMode
// Contains, or the app's Filter when Custom), or NoResultsFoundText. TapItem(N) stands in for the finger on
// suggestion N: it becomes SelectedItem, its text fills the box, and SelectionChanged is raised.
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.SfAutoComplete.XForms
{
    public enum SuggestionMode { Contains, Custom }

    public enum AutoCompleteMode { SuggestAppend }

    public class SelectionChangedEventArgs : EventArgs
    {
        public object Value { get; internal set; }
    }

    public class SfAutoComplete : StackLayout
    {
        public delegate bool SuggestionPredicate<T>(string search, T item);

        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(nameof(DataSource), typeof(IEnumerable), typeof(SfAutoComplete), null);
        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(SfAutoComplete), null);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfAutoComplete), null, BindingMode.TwoWay);
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfAutoComplete), string.Empty, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfAutoComplete)b).box.Text = (string)n);
        public static readonly BindableProperty WatermarkProperty = BindableProperty.Create(nameof(Watermark), typeof(string), typeof(SfAutoComplete), null,
            propertyChanged: (b, o, n) => ((SfAutoComplete)b).box.Placeholder = (string)n);
        public static readonly BindableProperty NoResultsFoundTextProperty = BindableProperty.Create(nameof(NoResultsFoundText), typeof(string), typeof(SfAutoComplete), null);
        public static readonly BindableProperty SuggestionModeProperty = BindableProperty.Create(nameof(SuggestionMode), typeof(SuggestionMode), typeof(SfAutoComplete), SuggestionMode.Contains);
        /// <summary>
        /// AutoCompleteMode and BorderColor are only stored in this stub. No matched text is
        /// appended into the box as Syncfusion's SuggestAppend mode does, and no border is drawn.
        /// </summary>
        public static readonly BindableProperty AutoCompleteModeProperty = BindableProperty.Create(nameof(AutoCompleteMode), typeof(AutoCompleteMode), typeof(SfAutoComplete), AutoCompleteMode.SuggestAppend);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfAutoComplete), Color.Default);

        readonly Entry box = new Entry();
        readonly List<object> suggestions = new List<object>();
        bool quiet;

        public SfAutoComplete()
        {
            Spacing = 0;
            box.TextChanged += (s, e) =>
            {
                Text = e.NewTextValue;
                if (!quiet)
                    Suggest();
            };
            Children.Add(box);
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public SuggestionPredicate<object> Filter { get; set; }

        public IEnumerable DataSource { get => (IEnumerable)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public string DisplayMemberPath { get => (string)GetValue(DisplayMemberPathProperty); set => SetValue(DisplayMemberPathProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string Watermark { get => (string)GetValue(WatermarkProperty); set => SetValue(WatermarkProperty, value); }
        public string NoResultsFoundText { get => (string)GetValue(NoResultsFoundTextProperty); set => SetValue(NoResultsFoundTextProperty, value); }
        public SuggestionMode SuggestionMode { get => (SuggestionMode)GetValue(SuggestionModeProperty); set => SetValue(SuggestionModeProperty, value); }
        public AutoCompleteMode AutoCompleteMode { get => (AutoCompleteMode)GetValue(AutoCompleteModeProperty); set => SetValue(AutoCompleteModeProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }

        // The suggestions shown, in the order of the labels after the text box.
        public IReadOnlyList<object> Suggestions => suggestions;

        public void TapItem(int index)
        {
            object item = suggestions[index];
            SetText(Display(item));
            SelectedItem = item;
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs { Value = item });
        }

        public void Clear()
        {
            SetText(string.Empty);
            SelectedItem = null;
        }

        void SetText(string text)
        {
            quiet = true;
            Text = text;
            quiet = false;
            Show(false);
        }

        void Suggest()
        {
            suggestions.Clear();
            string search = Text ?? string.Empty;
            if (search.Length > 0 && DataSource != null)
            {
                foreach (object item in DataSource)
                {
                    bool match = SuggestionMode == SuggestionMode.Custom
                        ? Filter == null || Filter(search, item)
                        : Display(item).IndexOf(search, StringComparison.CurrentCultureIgnoreCase) >= 0;
                    if (match)
                        suggestions.Add(item);
                }
            }
            Show(search.Length > 0);
        }

        /// <summary>
        /// This stub lists suggestions as labels stacked under the text box, where Syncfusion's
        /// control shows them in a drop-down.
        /// </summary>
        void Show(bool typed)
        {
            while (Children.Count > 1)
                Children.RemoveAt(1);
            if (!typed)
                suggestions.Clear();
            foreach (object item in suggestions)
                Children.Add(new Label { Text = Display(item) });
            if (typed && suggestions.Count == 0 && NoResultsFoundText != null)
                Children.Add(new Label { Text = NoResultsFoundText });
        }

        string Display(object item)
        {
            object value = item;
            if (item != null && !string.IsNullOrEmpty(DisplayMemberPath))
                value = item.GetType().GetProperty(DisplayMemberPath)?.GetValue(item);
            return value?.ToString() ?? string.Empty;
        }
    }
}
