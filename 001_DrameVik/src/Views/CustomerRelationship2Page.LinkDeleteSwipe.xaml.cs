/*
 * Builds the view revealed behind a swiped list row for deleting it: a red panel with a centred
 * 35x35 delete icon, built fresh by a DataTemplate factory.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DrameVik.Database;
namespace DrameVik.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CustomerRelationship2Page : ContentPage
	{
		CustomerRelationship2Page customerActivityPage;
		public CustomerRelationship2Page()
		{
			InitializeComponent();
		}

		DataTemplate CreateDeleteSwipeTemplate()
		{
			// Xamarin calls this factory on each CreateContent, so every row gets its own image
			// and grids rather than one shared view.
			return new DataTemplate(() =>
			{
				var deleteImage = new Image
				{
					HeightRequest = 35,
					WidthRequest = 35,
					BackgroundColor = Color.Transparent
				};
				Grid.SetColumn(deleteImage, 0);
				Grid.SetRow(deleteImage, 0);
				deleteImage.BindingContextChanged += rightImage2_BindingContextChanged;
				deleteImage.Source = "Delete.png";

				// The inner grid shrinks to the image and centres it, while the outer grid fills
				// the swipe area in red.
				var imageGrid = new Grid
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center
				};
				imageGrid.Children.Add(deleteImage);

				var swipeGrid = new Grid
				{
					BackgroundColor = Color.FromRgb(220, 89, 95),
					HorizontalOptions = LayoutOptions.Fill,
					VerticalOptions = LayoutOptions.Fill
				};
				swipeGrid.Children.Add(imageGrid);
				return swipeGrid;
			});
		}
	}
}
