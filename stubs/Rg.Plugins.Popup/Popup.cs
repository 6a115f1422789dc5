// Stand-in for Rg.Plugins.Popup: PopupPage is a ContentPage; PopupNavigation (static or through Instance)
// pushes and pops a popup stack, which the host reads (PopupStack) to show the top popup above the page.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public IPopupAnimation Animation { get; set; } = new ScaleAnimation();

        // False: taps outside the popup's content stay on the popup.
        public bool BackgroundInputTransparent { get; set; }

        protected virtual Task OnAppearingAnimationEndAsync()
        {
            return Task.CompletedTask;
        }

        protected virtual Task OnDisappearingAnimationBeginAsync()
        {
            return Task.CompletedTask;
        }

        internal async Task ShowAsync(bool animate)
        {
            Parent = Application.Current;
            ((IPageController)this).SendAppearing();
            // Nothing is animated here: with animate set, only the end-of-appearing hook is
            // awaited, while the plugin first plays the page's Animation.
            if (animate)
            {
                await OnAppearingAnimationEndAsync();
            }
        }

        internal async Task HideAsync(bool animate)
        {
            if (animate)
            {
                await OnDisappearingAnimationBeginAsync();
            }
            ((IPageController)this).SendDisappearing();
            Parent = null;
        }
    }
}

namespace Rg.Plugins.Popup.Animations
{
    public interface IPopupAnimation
    {
    }

    public enum MoveAnimationOptions
    {
        Center,
        Left,
        Right,
        Top,
        Bottom
    }

    // Settings of the scale-in / scale-out of a popup; nothing is animated here.
    public class ScaleAnimation : IPopupAnimation
    {
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; } = 0.8;
        public double ScaleOut { get; set; } = 0.8;
        public uint DurationIn { get; set; } = 200;
        public uint DurationOut { get; set; } = 200;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;
        public bool HasBackgroundAnimation { get; set; } = true;
    }
}

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
    }

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        public static IReadOnlyList<PopupPage> PopupStack => Instance.PopupStack;

        public static Task PushAsync(PopupPage page, bool animate = true)
        {
            return Instance.PushAsync(page, animate);
        }

        public static Task PopAsync(bool animate = true)
        {
            return Instance.PopAsync(animate);
        }

        private sealed class PopupStackNavigation : IPopupNavigation
        {
            private readonly List<PopupPage> stack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack => stack.AsReadOnly();

            public Task PushAsync(PopupPage page, bool animate = true)
            {
                // This stub pushes a page that is already on the stack a second time, but the
                // plugin throws InvalidOperationException for it.
                stack.Add(page);
                return page.ShowAsync(animate);
            }

            public Task PopAsync(bool animate = true)
            {
                if (stack.Count == 0)
                {
                    throw new System.InvalidOperationException("No hay ventanas emergentes en la pila.");
                }
                var page = stack[stack.Count - 1];
                stack.RemoveAt(stack.Count - 1);
                return page.HideAsync(animate);
            }
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    public static class NavigationExtension
    {
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page, bool animate = true)
        {
            return PopupNavigation.Instance.PushAsync(page, animate);
        }
    }
}
