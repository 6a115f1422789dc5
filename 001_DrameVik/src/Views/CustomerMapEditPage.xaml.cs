/*
 * Xamarin.Forms page built from compiled XAML whose Entry handler rewrites the typed text through
 * ToCleanString and ToUpperOrOriginal.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DrameVik.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomerMapEditPage : ContentPage
    {
        public CustomerMapEditPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting Text raises TextChanged again only when the value changes, so this handler
        /// re-enters once with the rewritten text.
        /// </summary>
        void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            (sender as Entry).Text = (e.NewTextValue).ToCleanString().ToUpperOrOriginal();
        }
    }
}
