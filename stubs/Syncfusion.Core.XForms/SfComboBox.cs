// Stand-in for Syncfusion's SfComboBox (Syncfusion.XForms.ComboBox): a picker over DataSource that shows
// DisplayMemberPath; in Token mode each pick adds or removes that position in SelectedIndices.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.ComboBox
{
    public enum MultiSelectMode { None, Token }

    public class SfComboBox : Picker
    {
        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(nameof(DataSource), typeof(IEnumerable), typeof(SfComboBox), null,
            propertyChanged: (b, o, n) => ((SfComboBox)b).ItemsSource = n as IList ?? (n as IEnumerable)?.Cast<object>().ToList());
        public static readonly BindableProperty DisplayMemberPathProperty = BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(SfComboBox), null,
            propertyChanged: (b, o, n) => ((SfComboBox)b).ItemDisplayBinding = n == null ? null : new Binding((string)n));
        public static readonly BindableProperty MultiSelectModeProperty = BindableProperty.Create(nameof(MultiSelectMode), typeof(MultiSelectMode), typeof(SfComboBox), MultiSelectMode.None);
        public static readonly BindableProperty SelectedIndicesProperty = BindableProperty.Create(nameof(SelectedIndices), typeof(IList<int>), typeof(SfComboBox), null);

        public SfComboBox()
        {
            SelectedIndexChanged += (s, e) => Toggle();
        }

        public IEnumerable DataSource { get => (IEnumerable)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public string DisplayMemberPath { get => (string)GetValue(DisplayMemberPathProperty); set => SetValue(DisplayMemberPathProperty, value); }
        public MultiSelectMode MultiSelectMode { get => (MultiSelectMode)GetValue(MultiSelectModeProperty); set => SetValue(MultiSelectModeProperty, value); }
        public IList<int> SelectedIndices { get => (IList<int>)GetValue(SelectedIndicesProperty); set => SetValue(SelectedIndicesProperty, value); }

        // In Token mode a pick toggles that position in a new SelectedIndices list and the picker is cleared
        // for the next pick.
        void Toggle()
        {
            int index = SelectedIndex;
            if (MultiSelectMode != MultiSelectMode.Token || index < 0)
                return;
            var indices = new List<int>(SelectedIndices ?? new List<int>());
            if (!indices.Remove(index))
                indices.Add(index);
            SelectedIndices = indices;
            SelectedIndex = -1;
        }
    }
}
