// Stand-in for Syncfusion's SfPopupLayout and PopupView (Syncfusion.XForms.PopupLayout): the layout shows its
// Content and, below it while IsOpen, the popup view built as it opens from HeaderTemplate and ContentTemplate, with
// accept and decline buttons when ShowFooter is set; either button closes the popup.
using Xamarin.Forms;

namespace Syncfusion.XForms.PopupLayout
{
    public enum AnimationMode { SlideOnRight }

    public enum AutoSizeMode { Both }

    public class PopupView : StackLayout
    {
        static void Rebuild(BindableObject b, object o, object n)
        {
            ((PopupView)b).stale = true;
            ((PopupView)b).Rebuild();
        }

        bool stale = true;

        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(PopupView), null, propertyChanged: Rebuild);
        public static readonly BindableProperty ContentTemplateProperty = BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(PopupView), null, propertyChanged: Rebuild);
        public static readonly BindableProperty ShowFooterProperty = BindableProperty.Create(nameof(ShowFooter), typeof(bool), typeof(PopupView), true, propertyChanged: Rebuild);
        public static readonly BindableProperty AcceptButtonTextProperty = BindableProperty.Create(nameof(AcceptButtonText), typeof(string), typeof(PopupView), "Aceptar", propertyChanged: Rebuild);
        public static readonly BindableProperty DeclineButtonTextProperty = BindableProperty.Create(nameof(DeclineButtonText), typeof(string), typeof(PopupView), "Cancelar", propertyChanged: Rebuild);
        /// <summary>
        /// AnimationMode and AutoSizeMode are only stored: the popup appears and disappears at once
        /// and is sized as a plain stack, unlike SfPopupLayout, which animates it and fits it to
        /// its content.
        /// </summary>
        public static readonly BindableProperty AnimationModeProperty = BindableProperty.Create(nameof(AnimationMode), typeof(AnimationMode), typeof(PopupView), AnimationMode.SlideOnRight);
        public static readonly BindableProperty AutoSizeModeProperty = BindableProperty.Create(nameof(AutoSizeMode), typeof(AutoSizeMode), typeof(PopupView), AutoSizeMode.Both);

        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }
        public bool ShowFooter { get => (bool)GetValue(ShowFooterProperty); set => SetValue(ShowFooterProperty, value); }
        public string AcceptButtonText { get => (string)GetValue(AcceptButtonTextProperty); set => SetValue(AcceptButtonTextProperty, value); }
        public string DeclineButtonText { get => (string)GetValue(DeclineButtonTextProperty); set => SetValue(DeclineButtonTextProperty, value); }
        public AnimationMode AnimationMode { get => (AnimationMode)GetValue(AnimationModeProperty); set => SetValue(AnimationModeProperty, value); }
        public AutoSizeMode AutoSizeMode { get => (AutoSizeMode)GetValue(AutoSizeModeProperty); set => SetValue(AutoSizeModeProperty, value); }

        // Children: the header, the content, then the footer buttons (a button with no text is left out); built as the popup
        // opens and kept while it is closed.
        internal void Rebuild()
        {
            if (!stale || !(Parent is SfPopupLayout open && open.IsOpen))
                return;
            stale = false;
            Children.Clear();
            foreach (DataTemplate template in new[] { HeaderTemplate, ContentTemplate })
            {
                if (template?.CreateContent() is View view)
                    Children.Add(view);
            }
            if (!ShowFooter)
                return;
            var footer = new StackLayout { Orientation = StackOrientation.Horizontal };
            foreach (string text in new[] { DeclineButtonText, AcceptButtonText })
            {
                if (string.IsNullOrEmpty(text))
                    continue;
                var button = new Button { Text = text };
                button.Clicked += (s, e) => { if (Parent is SfPopupLayout layout) layout.IsOpen = false; };
                footer.Children.Add(button);
            }
            Children.Add(footer);
        }
    }

    /// <summary>
    /// In this stub the popup view is stacked below Content as another child, whereas SfPopupLayout
    /// shows the popup over its content.
    /// </summary>
    public class SfPopupLayout : StackLayout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfPopupLayout), null,
            propertyChanged: (b, o, n) => ((SfPopupLayout)b).contentBox.Content = (View)n);
        public static readonly BindableProperty PopupViewProperty = BindableProperty.Create(nameof(PopupView), typeof(PopupView), typeof(SfPopupLayout), null,
            propertyChanged: (b, o, n) => ((SfPopupLayout)b).Place((PopupView)o, (PopupView)n));
        public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPopupLayout), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfPopupLayout)b).ShowPopup());

        readonly ContentView contentBox = new ContentView();

        public SfPopupLayout()
        {
            Children.Add(contentBox);
        }

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public PopupView PopupView { get => (PopupView)GetValue(PopupViewProperty); set => SetValue(PopupViewProperty, value); }
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }

        void Place(PopupView old, PopupView now)
        {
            if (old != null)
                Children.Remove(old);
            if (now != null)
                Children.Add(now);
            ShowPopup();
        }

        void ShowPopup()
        {
            if (PopupView != null)
            {
                PopupView.IsVisible = IsOpen;
                PopupView.Rebuild();
            }
        }
    }
}

namespace Syncfusion.SfPopupLayout.XForms
{
    internal static class NamespaceMarker { }
}
