// Stand-in for Syncfusion's SfButton, SfCheckBox, SfRadioButton and SfRadioGroup (Syncfusion.XForms.Buttons):
// the Xamarin.Forms controls with the members the app adds (a per-corner CornerRadius, Text on the check and
// radio buttons, StateChanged).
using System;
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfButton : Button
    {
        public static new readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(Thickness), typeof(SfButton), default(Thickness));
        public static readonly BindableProperty VerticalTextAlignmentProperty = BindableProperty.Create(nameof(VerticalTextAlignment), typeof(TextAlignment), typeof(SfButton), TextAlignment.Center);

        public new Thickness CornerRadius { get => (Thickness)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
        public TextAlignment VerticalTextAlignment { get => (TextAlignment)GetValue(VerticalTextAlignmentProperty); set => SetValue(VerticalTextAlignmentProperty, value); }
    }

    public class StateChangedEventArgs : EventArgs
    {
        public bool? IsChecked { get; internal set; }
    }

    public class SfCheckBox : CheckBox
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfCheckBox), null);
        public static readonly BindableProperty TickColorProperty = BindableProperty.Create(nameof(TickColor), typeof(Color), typeof(SfCheckBox), Color.Default);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(SfCheckBox), 14d);

        public SfCheckBox()
        {
            CheckedChanged += (s, e) => StateChanged?.Invoke(this, new StateChangedEventArgs { IsChecked = e.Value });
        }

        public event EventHandler<StateChangedEventArgs> StateChanged;

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TickColor { get => (Color)GetValue(TickColorProperty); set => SetValue(TickColorProperty, value); }
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
    }

    // Text is shown as the radio button's content.
    public class SfRadioButton : RadioButton
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SfRadioButton), null,
            propertyChanged: (b, o, n) => ((SfRadioButton)b).Content = n);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
    }

    // Radio buttons with no group name in the same layout exclude each other, so the group is a plain stack.
    public class SfRadioGroup : StackLayout
    {
    }
}

namespace Syncfusion.Buttons.XForms.SfChip
{
    public class SelectionChangedEventArgs : EventArgs
    {
    }
}
