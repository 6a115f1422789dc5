/*
 * Xamarin.Forms page that tints the app's main navigation bar from a color resource and hides the
 * back button; tapping a widget fades it to half opacity and back, ignoring taps while that
 * animation runs.
 */
using System;

using Xamarin.Forms;

using Xamarin.Forms.Xaml;
using System.Threading.Tasks;

namespace DrameVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HelpDeskListPage : ContentPage
	{
		public bool _processingTag = false;
		public uint animationDuration = 250;


		public HelpDeskListPage()
		{
			((App)Application.Current).MainPageReference.BarBackgroundColor = (Color)Application.Current.Resources["BackgroudHomeColor"];
			NavigationPage.SetHasBackButton(this, false);
			InitializeComponent();
		}

		void Handle_SelectionChanged_1(object sender, Syncfusion.ListView.XForms.ItemSelectionChangedEventArgs e)
		{
			// Clearing the selection at once keeps tapped rows from staying highlighted.
			listview1.SelectedItem = null;
		}

		public async void OnWidgetTapped(object sender, System.EventArgs e)
		{
			// Taps arriving during a running animation are dropped, so fades never overlap.
			if (_processingTag)
			{
				return;
			}

			_processingTag = true;


			try
			{
				await AnimateItem((View)sender, animationDuration);
			}
			finally
			{
				// Reset in finally so a failed animation can't block later taps.
				_processingTag = false;
			}
		}



		async Task AnimateItem(View uiElement, uint duration)
		{
			double originalOpacity = uiElement.Opacity;
			// Each half takes duration / 2 in integer math: 250 gives 125 ms out and 125 ms back.
			await uiElement.FadeTo(0.5, duration / 2, Easing.CubicIn);
			await uiElement.FadeTo(originalOpacity, duration / 2, Easing.CubicIn);
		}
	}
}
