using Xamarin.Forms;

namespace DrameVik.Views
{
    /// <summary>
    /// The app's navigation stack; its root is the tab page.
    /// </summary>
    public class MainNavigationPage : NavigationPage
    {
        public MainNavigationPage(Page root) : base(root)
        {
        }
    }
}
