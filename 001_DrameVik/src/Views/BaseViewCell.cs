/*
 * Gives every derived list cell a shared set of theme colors, a style and a scale factor, read
 * from the application's resource dictionary whenever a cell is constructed. Each cell instance
 * repeats all the lookups, and any missing key or mistyped value makes construction fail. Most
 * values are protected, for subclasses only. ThisScale and CustomerNameStyle are public, so code
 * outside the cell can read or replace them.
 */
using System;
using Xamarin.Forms;

namespace DrameVik.Views
{
    public class BaseViewCell : ViewCell
    {
        public BaseViewCell()
        {
            KangarooCellLabel = (Color)Application.Current.Resources["KangarooCellLabel"];
            KangarooGray = (Color)Application.Current.Resources["KangarooGray"];

            KangarooColor2 = (Color)Application.Current.Resources["KangarooColor2"];
            KangarooColor1 = (Color)Application.Current.Resources["KangarooColor1"];
            KangarooColor0 = (Color)Application.Current.Resources["KangarooColor0"];
            KangarooColor4 = (Color)Application.Current.Resources["KangarooColor4"];
            KangarooColor3 = (Color)Application.Current.Resources["KangarooColor3"];
            KangarooColor6 = (Color)Application.Current.Resources["KangarooColor6"];
            KangarooColor9 = (Color)Application.Current.Resources["KangarooColor9"];

            // Needs a boxed double under this key, since an int or other value fails to unbox.
            this.ThisScale = (Double)Application.Current.Resources["ThisScale"];

            // The cast throws unless the resource is a Style object.
            CustomerNameStyle = (Style)Application.Current.Resources["CustomerNameStyle"];
            
            KangarooBaseColor2 = (Color)Application.Current.Resources["KangarooBaseColor2"];
            // Filled from the same resource key as the page base class uses, so cells and pages
            // share this color.
            BackgroundColor_1 = (Color)Application.Current.Resources["BackgroudHomeColor"];
            KangarooBaseColor1 = (Color)Application.Current.Resources["KangarooBaseColor1"];
        }

        public Double ThisScale { get; set; }

        protected Color KangarooCellLabel { get; set; }    
        protected Color KangarooGray { get; set; }

        protected Color KangarooColor2 { get; set; }
        protected Color KangarooColor1 { get; set; }
        protected Color KangarooColor0 { get; set; }
        protected Color KangarooColor4 { get; set; }
        protected Color KangarooColor3 { get; set; }
        protected Color KangarooColor6 { get; set; }
        protected Color KangarooColor9 { get; set; }
        protected Color KangarooBaseColor2 { get; set; }

        protected Color BackgroundColor_1 { get; set; }
        protected Color KangarooBaseColor1 { get; set; }
        
        public Style CustomerNameStyle { get; set; }
    }
}
