// Stand-in for Syncfusion's SfNumericTextBox (Syncfusion.SfNumericTextBox.XForms): an entry whose typed text
// becomes a number in Value (at most Maximum, rounded to MaximumNumberDecimalDigits; empty gives null when
// AllowNull, else 0); Value is shown with FormatString, and each change raises ValueChanged.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Syncfusion.SfNumericTextBox.XForms
{
    public class ValueEventArgs : EventArgs
    {
        public object Value { get; internal set; }
    }

    public class SfNumericTextBox : Entry
    {
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(object), typeof(SfNumericTextBox), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfNumericTextBox)b).OnValueChanged());
        public static readonly BindableProperty MaximumProperty = BindableProperty.Create(nameof(Maximum), typeof(double), typeof(SfNumericTextBox), double.MaxValue);
        public static readonly BindableProperty MaximumNumberDecimalDigitsProperty = BindableProperty.Create(nameof(MaximumNumberDecimalDigits), typeof(int), typeof(SfNumericTextBox), 2);
        public static readonly BindableProperty AllowNullProperty = BindableProperty.Create(nameof(AllowNull), typeof(bool), typeof(SfNumericTextBox), false);
        public static readonly BindableProperty FormatStringProperty = BindableProperty.Create(nameof(FormatString), typeof(string), typeof(SfNumericTextBox), null);
        public static readonly BindableProperty WatermarkProperty = BindableProperty.Create(nameof(Watermark), typeof(string), typeof(SfNumericTextBox), null,
            propertyChanged: (b, o, n) => ((SfNumericTextBox)b).Placeholder = (string)n);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfNumericTextBox), Color.Default);
        public static readonly BindableProperty TextAlignmentProperty = BindableProperty.Create(nameof(TextAlignment), typeof(TextAlignment), typeof(SfNumericTextBox), TextAlignment.Start,
            propertyChanged: (b, o, n) => ((SfNumericTextBox)b).HorizontalTextAlignment = (TextAlignment)n);

        bool typing;

        public SfNumericTextBox()
        {
            // Value follows every change of Text in this stub, whereas SfNumericTextBox by default
            // commits typed text to Value only when the box loses focus.
            TextChanged += (s, e) => OnTyped(e.NewTextValue);
        }

        public event EventHandler<ValueEventArgs> ValueChanged;

        public object Value { get => GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
        public int MaximumNumberDecimalDigits { get => (int)GetValue(MaximumNumberDecimalDigitsProperty); set => SetValue(MaximumNumberDecimalDigitsProperty, value); }
        public bool AllowNull { get => (bool)GetValue(AllowNullProperty); set => SetValue(AllowNullProperty, value); }
        public string FormatString { get => (string)GetValue(FormatStringProperty); set => SetValue(FormatStringProperty, value); }
        public string Watermark { get => (string)GetValue(WatermarkProperty); set => SetValue(WatermarkProperty, value); }
        /// <summary>
        /// BorderColor is only stored in this stub, whereas SfNumericTextBox draws its border in
        /// this colour.
        /// </summary>
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public TextAlignment TextAlignment { get => (TextAlignment)GetValue(TextAlignmentProperty); set => SetValue(TextAlignmentProperty, value); }

        void OnTyped(string text)
        {
            if (typing)
                return;
            typing = true;
            if (string.IsNullOrWhiteSpace(text))
                Value = AllowNull ? null : (object)0d;
            else if (double.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out double number))
                Value = Math.Round(Math.Min(number, Maximum), Math.Max(0, Math.Min(15, MaximumNumberDecimalDigits)));
            typing = false;
        }

        void OnValueChanged()
        {
            if (!typing)
            {
                typing = true;
                Text = Value == null ? string.Empty : Convert.ToDouble(Value, CultureInfo.CurrentCulture).ToString(FormatString, CultureInfo.CurrentCulture);
                typing = false;
            }
            ValueChanged?.Invoke(this, new ValueEventArgs { Value = Value });
        }
    }
}
