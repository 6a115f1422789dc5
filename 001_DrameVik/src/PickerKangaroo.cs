/*
 * Picker subclass exposing corner radius, border thickness, border color and padding as bindable
 * properties. Each CLR property reads and writes its value through GetValue and SetValue, so
 * values set from XAML, styles or bindings all land in the same store. The picker itself does
 * nothing with these values, so any drawing is left to platform code that reads them.
 */
using Xamarin.Forms;

namespace DrameVik
{
    public class PickerKangaroo : Xamarin.Forms.Picker

    {
        public static BindableProperty CornerRadiusProperty =
            BindableProperty.Create("CornerRadius", typeof(int),
            typeof(Xamarin.Forms.Picker), 0, BindingMode.OneWay);

        public static BindableProperty BorderThicknessProperty =
            BindableProperty.Create("BorderThickness", typeof(int),
            typeof(Xamarin.Forms.Picker), 0, BindingMode.OneWay);

        public static BindableProperty BorderColorProperty =
            BindableProperty.Create("BorderColor", typeof(Color),
            typeof(Xamarin.Forms.Picker), Color.Transparent, BindingMode.OneWay);

        /// <summary>
        /// Padding defaults to 5 on every side, while the other three default to 0 or Transparent,
        /// so no border shows until they are set.
        /// </summary>
        public static BindableProperty PaddingProperty =
            BindableProperty.Create("Padding", typeof(Thickness),
            typeof(Xamarin.Forms.Picker), new Thickness(5), BindingMode.OneWay);


        public int CornerRadius
        {
            get => (int)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public int BorderThickness
        {
            get => (int)GetValue(BorderThicknessProperty);
            set => SetValue(BorderThicknessProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public Thickness Padding
        {
            get => (Thickness)GetValue(PaddingProperty);
            set => SetValue(PaddingProperty, value);
        }

        public PickerKangaroo()
        {

        }



    }
}
