// Stand-in for Syncfusion's SfNumericUpDown (Syncfusion.SfNumericUpDown.XForms): a "-" button, a text box
// and a "+" button; the buttons step Value by one and typed text sets it, kept between Minimum and Maximum
// and rounded to MaximumDecimalDigits. Each change of Value raises ValueChanged.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Syncfusion.SfNumericUpDown.XForms
{
    public enum SpinButtonAlignment { Both }

    public class ValueEventArgs : EventArgs
    {
        public object Value { get; internal set; }
    }

    public class UpDownButtonSettings
    {
        public Color ButtonFontColor { get; set; }
        public double ButtonFontSize { get; set; }
        public double ButtonWidth { get; set; }
        public View ButtonView { get; set; }
    }

    public class SfNumericUpDown : StackLayout
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(double), typeof(SfNumericUpDown), 0d,
            propertyChanged: (b, o, n) => ((SfNumericUpDown)b).OnValueChanged());
        public static readonly BindableProperty MinimumProperty = BindableProperty.Create(nameof(Minimum), typeof(double), typeof(SfNumericUpDown), double.MinValue);
        public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(SfNumericUpDown), double.MaxValue);
        public static readonly BindableProperty MaximumDecimalDigitsProperty = BindableProperty.Create(nameof(MaximumDecimalDigits), typeof(int), typeof(SfNumericUpDown), 2);
        /// <summary>
        /// BorderColor is only stored here, whereas SfNumericUpDown draws its border in this
        /// colour.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfNumericUpDown), Color.Default);
        public static readonly BindableProperty SpinButtonAlignmentProperty = BindableProperty.Create(nameof(SpinButtonAlignment), typeof(SpinButtonAlignment), typeof(SfNumericUpDown), SpinButtonAlignment.Both);
        public static readonly BindableProperty TextAlignmentProperty = BindableProperty.Create(nameof(TextAlignment), typeof(TextAlignment), typeof(SfNumericUpDown), TextAlignment.Start,
            propertyChanged: (b, o, n) => ((SfNumericUpDown)b).box.HorizontalTextAlignment = (TextAlignment)n);
        /// <summary>
        /// The increment and decrement settings are only stored: the buttons keep their plain "+"
        /// and "-" look, whereas SfNumericUpDown applies the settings' font colour, font size,
        /// width and ButtonView.
        /// </summary>
        public static readonly BindableProperty IncrementButtonSettingsProperty = BindableProperty.Create(nameof(IncrementButtonSettings), typeof(UpDownButtonSettings), typeof(SfNumericUpDown), null);
        public static readonly BindableProperty DecrementButtonSettingsProperty = BindableProperty.Create(nameof(DecrementButtonSettings), typeof(UpDownButtonSettings), typeof(SfNumericUpDown), null);

        readonly Entry box = new Entry { Text = "0" };
        bool typing;

        public SfNumericUpDown()
        {
            Orientation = StackOrientation.Horizontal;
            var down = new Button { Text = "-" };
            var up = new Button { Text = "+" };
            down.Clicked += (s, e) => Set(Value - 1);
            up.Clicked += (s, e) => Set(Value + 1);
            box.TextChanged += (s, e) =>
            {
                if (!typing && double.TryParse(e.NewTextValue, NumberStyles.Number, CultureInfo.CurrentCulture, out double number))
                {
                    typing = true;
                    Set(number);
                    typing = false;
                }
            };
            Children.Add(down);
            Children.Add(box);
            Children.Add(up);
        }

        public event EventHandler<ValueEventArgs> ValueChanged;

        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public int MaximumDecimalDigits { get => (int)GetValue(MaximumDecimalDigitsProperty); set => SetValue(MaximumDecimalDigitsProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public SpinButtonAlignment SpinButtonAlignment { get => (SpinButtonAlignment)GetValue(SpinButtonAlignmentProperty); set => SetValue(SpinButtonAlignmentProperty, value); }
        public TextAlignment TextAlignment { get => (TextAlignment)GetValue(TextAlignmentProperty); set => SetValue(TextAlignmentProperty, value); }
        public UpDownButtonSettings IncrementButtonSettings { get => (UpDownButtonSettings)GetValue(IncrementButtonSettingsProperty); set => SetValue(IncrementButtonSettingsProperty, value); }
        public UpDownButtonSettings DecrementButtonSettings { get => (UpDownButtonSettings)GetValue(DecrementButtonSettingsProperty); set => SetValue(DecrementButtonSettingsProperty, value); }

        void Set(double number)
        {
            Value = Math.Round(Math.Max(Minimum, Math.Min(Maximum, number)), Math.Max(0, Math.Min(15, MaximumDecimalDigits)));
        }

        void OnValueChanged()
        {
            if (!typing)
                box.Text = Value.ToString(CultureInfo.CurrentCulture);
            ValueChanged?.Invoke(this, new ValueEventArgs { Value = Value });
        }
    }
}
