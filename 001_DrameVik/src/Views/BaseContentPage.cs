/*
 * Gives every derived page a shared set of theme colors and font sizes, read from the
 * application's resource dictionary while the page is being constructed. The base constructor runs
 * before any derived constructor body, so subclasses can use these protected properties in their
 * own constructors. It also sets the page background and the back-button caption. Every lookup
 * needs the key to be present with a value of the matching type, or construction fails.
 */
using System;
using Xamarin.Forms;

namespace DrameVik.Views
{
    public class BaseContentPage : ContentPage
    {
        #region Fields
        #region Properties
        /// <summary>
        /// Holds the same value that the constructor assigns to the page's own BackgroundColor, so
        /// subclasses can reuse it when coloring child views.
        /// </summary>
        protected Color MainBackgroundColor { get; set; }

        protected Color Button1Color { get; set; }

        protected Color KangarooColor2 { get; set; }        
        protected Color KangarooColor1 { get; set; }

        protected Color KangarooColor3 { get; set; }
        protected Color KangarooColor4 { get; set; }
        protected Color KangarooColor8 { get; set; }
        #endregion
        #endregion

        protected Color KangarooTitle { get; set; }
        protected Color KangarooSeparator { get; set; }

        public BaseContentPage()
        {
            #region Constructor
            // The local variable hides the inherited BackgroundColor property, which is why the
            // next line uses this. to reach the page property. A missing key throws from the
            // indexer, and a value that is not a Color throws from the cast.
            Color BackgroundColor = (Color)Application.Current.Resources["MainWrapperBackgroundColor"];
            this.BackgroundColor = BackgroundColor;
            this.MainBackgroundColor = BackgroundColor;

            Color Button1Color = (Color)Application.Current.Resources["Button1Color"];
            this.Button1Color = Button1Color;

            // Sets the caption of the back button that returns to this page once another page is
            // pushed on top of it.
            NavigationPage.SetBackButtonTitle(this, "Atras");

            KangarooColor2 = (Color)Application.Current.Resources["KangarooColor2"];
            KangarooColor1 = (Color)Application.Current.Resources["KangarooColor1"];            

            KangarooColor3 = (Color)Application.Current.Resources["KangarooColor3"];
            KangarooColor4 = (Color)Application.Current.Resources["KangarooColor4"];
            KangarooColor8 = (Color)Application.Current.Resources["KangarooColor8"];
            KangarooTitle = (Color)Application.Current.Resources["KangarooTitle"];
            KangarooSeparator = (Color)Application.Current.Resources["KangarooSeparator"];

            // Unboxing only works when the stored value is a double; a boxed int or string under
            // this key throws.
            KangarooTitleFontSize = (Double)Application.Current.Resources["KangarooTitleFontSize"];
            MicroFontSize = (Double)Application.Current.Resources["MicroFontSize"];

            KangarooBaseColor1 = (Color)Application.Current.Resources["KangarooBaseColor1"];
            KangarooBaseColor2 = (Color)Application.Current.Resources["KangarooBaseColor2"];
            // Comes from a different resource key than MainBackgroundColor, so the two properties
            // can hold different colors.
            BackgroundColor_1 = (Color)Application.Current.Resources["BackgroudHomeColor"];

            KangarooSearchButton = (Color)Application.Current.Resources["KangarooSearchButton"];
            KangarooGray = (Color)Application.Current.Resources["KangarooGray"];

            KangarooBorderFilter = (Color)Application.Current.Resources["KangarooBorderFilter"];

            #endregion
        }

        protected Double KangarooTitleFontSize { get; set; }
        protected Double MicroFontSize { get; set; }
        protected Color KangarooSearchButton { get; set; }
        protected Color KangarooGray { get; set; }
        protected Color KangarooBorderFilter { get; set; }
        protected Color KangarooBaseColor1 { get; set; }
        protected Color KangarooBaseColor2 { get; set; }

        protected Color BackgroundColor_1 { get; set; }
    }
}
