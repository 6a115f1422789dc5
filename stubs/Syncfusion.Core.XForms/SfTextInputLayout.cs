// Stand-in for Syncfusion's SfTextInputLayout (Syncfusion.XForms.TextInputLayout): hosts one input view (its
// content) between a hint label and an error label that shows ErrorText while HasError is set.
using Xamarin.Forms;

namespace Syncfusion.XForms.TextInputLayout
{
    public enum ContainerType { None, Outlined }

    public enum ViewPosition { Inside }

    public class LabelStyle
    {
        public double FontSize { get; set; }
    }

    [ContentProperty(nameof(InputView))]
    public class SfTextInputLayout : ContentView
    {
        static void Refresh(BindableObject b, object o, object n) => ((SfTextInputLayout)b).Refresh();

        public static readonly BindableProperty InputViewProperty = BindableProperty.Create(nameof(InputView), typeof(View), typeof(SfTextInputLayout), null,
            propertyChanged: (b, o, n) => ((SfTextInputLayout)b).Place((View)o, (View)n));
        public static readonly BindableProperty HintProperty = BindableProperty.Create(nameof(Hint), typeof(string), typeof(SfTextInputLayout), null, propertyChanged: Refresh);
        public static readonly BindableProperty ShowHintProperty = BindableProperty.Create(nameof(ShowHint), typeof(bool), typeof(SfTextInputLayout), true, propertyChanged: Refresh);
        public static readonly BindableProperty ErrorTextProperty = BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(SfTextInputLayout), null, propertyChanged: Refresh);
        public static readonly BindableProperty HasErrorProperty = BindableProperty.Create(nameof(HasError), typeof(bool), typeof(SfTextInputLayout), false, propertyChanged: Refresh);
        /// <summary>
        /// ErrorLabelStyle and every property below it, through OutlineCornerRadius, are only
        /// stored in this stub. No outline, character counter, length limit, focus colours or
        /// stroke widths are drawn or applied, though Syncfusion's layout renders these from them.
        /// </summary>
        public static readonly BindableProperty ErrorLabelStyleProperty = BindableProperty.Create(nameof(ErrorLabelStyle), typeof(LabelStyle), typeof(SfTextInputLayout), null);
        public static readonly BindableProperty CharMaxLengthProperty = BindableProperty.Create(nameof(CharMaxLength), typeof(int), typeof(SfTextInputLayout), int.MaxValue);
        public static readonly BindableProperty ShowCharCountProperty = BindableProperty.Create(nameof(ShowCharCount), typeof(bool), typeof(SfTextInputLayout), false);
        public static readonly BindableProperty ContainerTypeProperty = BindableProperty.Create(nameof(ContainerType), typeof(ContainerType), typeof(SfTextInputLayout), ContainerType.Outlined);
        public static readonly BindableProperty InputViewPaddingProperty = BindableProperty.Create(nameof(InputViewPadding), typeof(Thickness), typeof(SfTextInputLayout), default(Thickness));
        public static readonly BindableProperty IsHintAlwaysFloatedProperty = BindableProperty.Create(nameof(IsHintAlwaysFloated), typeof(bool), typeof(SfTextInputLayout), false);
        public static readonly BindableProperty EnableHintAnimationProperty = BindableProperty.Create(nameof(EnableHintAnimation), typeof(bool), typeof(SfTextInputLayout), true);
        public static readonly BindableProperty FocusedColorProperty = BindableProperty.Create(nameof(FocusedColor), typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty UnfocusedColorProperty = BindableProperty.Create(nameof(UnfocusedColor), typeof(Color), typeof(SfTextInputLayout), Color.Default);
        public static readonly BindableProperty FocusedStrokeWidthProperty = BindableProperty.Create(nameof(FocusedStrokeWidth), typeof(double), typeof(SfTextInputLayout), 2d);
        public static readonly BindableProperty UnfocusedStrokeWidthProperty = BindableProperty.Create(nameof(UnfocusedStrokeWidth), typeof(double), typeof(SfTextInputLayout), 1d);
        public static readonly BindableProperty LeadingViewPositionProperty = BindableProperty.Create(nameof(LeadingViewPosition), typeof(ViewPosition), typeof(SfTextInputLayout), ViewPosition.Inside);
        public static readonly BindableProperty OutlineCornerRadiusProperty = BindableProperty.Create(nameof(OutlineCornerRadius), typeof(double), typeof(SfTextInputLayout), 0d);

        readonly StackLayout stack = new StackLayout { Spacing = 0 };
        /// <summary>
        /// In this stub the hint is a plain label above the input that never floats or animates,
        /// unlike Syncfusion's layout, which floats the hint over the input.
        /// </summary>
        readonly Label hintLabel = new Label { IsVisible = false };
        readonly Label errorLabel = new Label { IsVisible = false, TextColor = Color.Red };
        readonly ContentView holder = new ContentView();

        public SfTextInputLayout()
        {
            stack.Children.Add(hintLabel);
            stack.Children.Add(holder);
            stack.Children.Add(errorLabel);
            Content = stack;
        }

        public View InputView { get => (View)GetValue(InputViewProperty); set => SetValue(InputViewProperty, value); }
        public string Hint { get => (string)GetValue(HintProperty); set => SetValue(HintProperty, value); }
        public bool ShowHint { get => (bool)GetValue(ShowHintProperty); set => SetValue(ShowHintProperty, value); }
        public string ErrorText { get => (string)GetValue(ErrorTextProperty); set => SetValue(ErrorTextProperty, value); }
        public bool HasError { get => (bool)GetValue(HasErrorProperty); set => SetValue(HasErrorProperty, value); }
        public LabelStyle ErrorLabelStyle { get => (LabelStyle)GetValue(ErrorLabelStyleProperty); set => SetValue(ErrorLabelStyleProperty, value); }
        public int CharMaxLength { get => (int)GetValue(CharMaxLengthProperty); set => SetValue(CharMaxLengthProperty, value); }
        public bool ShowCharCount { get => (bool)GetValue(ShowCharCountProperty); set => SetValue(ShowCharCountProperty, value); }
        public ContainerType ContainerType { get => (ContainerType)GetValue(ContainerTypeProperty); set => SetValue(ContainerTypeProperty, value); }
        public Thickness InputViewPadding { get => (Thickness)GetValue(InputViewPaddingProperty); set => SetValue(InputViewPaddingProperty, value); }
        public bool IsHintAlwaysFloated { get => (bool)GetValue(IsHintAlwaysFloatedProperty); set => SetValue(IsHintAlwaysFloatedProperty, value); }
        public bool EnableHintAnimation { get => (bool)GetValue(EnableHintAnimationProperty); set => SetValue(EnableHintAnimationProperty, value); }
        public Color FocusedColor { get => (Color)GetValue(FocusedColorProperty); set => SetValue(FocusedColorProperty, value); }
        public Color UnfocusedColor { get => (Color)GetValue(UnfocusedColorProperty); set => SetValue(UnfocusedColorProperty, value); }
        public double FocusedStrokeWidth { get => (double)GetValue(FocusedStrokeWidthProperty); set => SetValue(FocusedStrokeWidthProperty, value); }
        public double UnfocusedStrokeWidth { get => (double)GetValue(UnfocusedStrokeWidthProperty); set => SetValue(UnfocusedStrokeWidthProperty, value); }
        public ViewPosition LeadingViewPosition { get => (ViewPosition)GetValue(LeadingViewPositionProperty); set => SetValue(LeadingViewPositionProperty, value); }
        public double OutlineCornerRadius { get => (double)GetValue(OutlineCornerRadiusProperty); set => SetValue(OutlineCornerRadiusProperty, value); }

        // The input view sits between the hint and the error label, three levels below the layout as callers expect.
        void Place(View old, View now)
        {
            holder.Content = now;
        }

        void Refresh()
        {
            hintLabel.Text = Hint;
            hintLabel.IsVisible = ShowHint && !string.IsNullOrEmpty(Hint);
            errorLabel.Text = ErrorText;
            errorLabel.IsVisible = HasError && !string.IsNullOrEmpty(ErrorText);
        }
    }
}
