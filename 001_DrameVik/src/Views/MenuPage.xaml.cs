/*
 * Sets up a tabbed container page whose own title and navigation-bar visibility follow the
 * selected tab. A selection change flows from the overridden OnCurrentPageChanged, through this
 * class's CurrentPageChanged event, to Handle_CurrentPageChanged, which the constructor
 * subscribes.
 */
using System;
using Xamarin.Forms;
using PlatformConfiguration = Xamarin.Forms.PlatformConfiguration;

namespace DrameVik.Views
{
    public class MenuPage : TabbedPage
    {
        public event EventHandler CurrentPageChanged;


        public MenuPage()
        {
            // This setting applies only on Android, where it puts the tabs at the bottom; other
            // platforms ignore it.
            PlatformConfiguration.AndroidSpecific.TabbedPage.SetToolbarPlacement(On<PlatformConfiguration.Android>(), PlatformConfiguration.AndroidSpecific.ToolbarPlacement.Bottom);
            // Both branches hide the bar and subscribe the handler; only non-iOS platforms also
            // get NoShiftEffect.
            if (Device.RuntimePlatform == Device.iOS)
            {
                NavigationPage.SetHasNavigationBar(this, false);
                this.CurrentPageChanged += Handle_CurrentPageChanged;
            }
            else
            {
                NavigationPage.SetHasNavigationBar(this, false);
                this.CurrentPageChanged += Handle_CurrentPageChanged;
                Effects.Add(new NoShiftEffect());
            }

        }

        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            // Raised after the base handling, so CurrentPage already holds the newly selected tab.
            CurrentPageChanged?.Invoke(this, EventArgs.Empty);
        }

        void Handle_CurrentPageChanged(object sender, EventArgs e)
        {
            try
            {
                // A tab with a null Title makes Equals throw; the empty catch swallows it, leaving
                // the page unchanged.
                var titulo = CurrentPage.Title;
                // Matches are exact and case-sensitive, and any other title leaves Title and the
                // bar as they were. Only "Clientes Lista" shows the navigation bar.
                if (titulo.Equals("Visitas"))
                {
                    NavigationPage.SetHasNavigationBar(this, false);
                    Title = "Visitas";
                }
                else if (titulo.Equals("Muestras"))
                {
                    NavigationPage.SetHasNavigationBar(this, false);
                    Title = "Muestras";
                }
                else if (titulo.Equals("Clientes Lista"))
                {
                    NavigationPage.SetHasNavigationBar(this, true);
                    Title = "Clientes Lista";
                }
                else if (titulo.Equals("Vacio"))
                {
                    NavigationPage.SetHasNavigationBar(this, false);
                    Title = "Vacio";
                }
                else if (titulo.Equals("Clientes"))
                {
                    NavigationPage.SetHasNavigationBar(this, false);
                    Title = "Clientes";
                }
            }
            catch { }
        }
    }
}
