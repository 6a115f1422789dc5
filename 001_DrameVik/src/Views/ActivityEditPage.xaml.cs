/*
 * Sets up the activity edit page: it recolors the shared navigation bar, hides the back button,
 * gives both date pickers the global date format, and rewrites title and note text through
 * cleaning and upper-casing on every change.
 */
using Xamarin.Forms;
using DrameVik.Models;
using DrameVik.Modules;

namespace DrameVik.Views
{	
	public partial class ActivityEditPage : ContentPage
    {	
		public ActivityEditPage ()
		{
			// Must run first, because it creates the dtStart, dtEnd, nota1 and titulo1 controls
			// used below.
			InitializeComponent ();

            ((App)Application.Current).MainPageReference.BarBackgroundColor = ((Color)Application.Current.Resources["BackgroudHomeColor"]);
            NavigationPage.SetHasBackButton(this, false);


            dtStart.Format = Global.Default.DateFormat;
            dtEnd.Format = Global.Default.DateFormat;
            nota1.TextChanged += Editor_TextChanged1;
            titulo1.TextChanged += Editor_TextChanged;
        }

        /// <summary>
        /// Writing Text back raises TextChanged again with the rewritten value.
        /// </summary>
        void Editor_TextChanged(object sender, TextChangedEventArgs e)
        {
            (sender as Xamarin.Forms.Entry).Text = e.NewTextValue.ToCleanString().ToUpperOrOriginal();
        }

        /// <summary>
        /// Same rewrite as the title handler, but it casts to Editor because it is attached to
        /// nota1.
        /// </summary>
        void Editor_TextChanged1(object sender, TextChangedEventArgs e)
        {
            (sender as Xamarin.Forms.Editor).Text =  e.NewTextValue.ToCleanString().ToUpperOrOriginal();
        }



    }
}
