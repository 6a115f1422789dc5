// Stand-in for Syncfusion's SfBadgeView (Syncfusion.XForms.BadgeView): a content view carrying a badge text
// and the badge settings the app gives it.
using Xamarin.Forms;

namespace Syncfusion.XForms.BadgeView
{
    public enum BadgeType { Secondary }

    public enum BadgeAnimation { None, Scale }

    public enum BadgePosition { BottomLeft }

    public class BadgeSetting
    {
        public BadgeType BadgeType { get; set; }
        public BadgeAnimation BadgeAnimation { get; set; }
        public BadgePosition BadgePosition { get; set; }
        public Point Offset { get; set; }
    }

    public class SfBadgeView : ContentView
    {
        /// <summary>
        /// This stub stores BadgeText and BadgeSettings but draws no badge, unlike Syncfusion's
        /// SfBadgeView, which draws the badge over its content.
        /// </summary>
        public static readonly BindableProperty BadgeTextProperty = BindableProperty.Create(nameof(BadgeText), typeof(string), typeof(SfBadgeView), null);
        public static readonly BindableProperty BadgeSettingsProperty = BindableProperty.Create(nameof(BadgeSettings), typeof(BadgeSetting), typeof(SfBadgeView), null);

        public string BadgeText { get => (string)GetValue(BadgeTextProperty); set => SetValue(BadgeTextProperty, value); }
        public BadgeSetting BadgeSettings { get => (BadgeSetting)GetValue(BadgeSettingsProperty); set => SetValue(BadgeSettingsProperty, value); }
    }
}

namespace Syncfusion.SfBadgeView.XForms
{
    internal static class NamespaceMarker { }
}
