#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS0612 // Type or member is obsolete
#pragma warning disable CS1998 // Async method lacks 'await' operators and will run synchronously
namespace DrameVik.Views
{
	[global::Xamarin.Forms.Xaml.XamlFilePath("Views/CustomerHomeBoardPage.xaml")]
	public partial class CustomerHomeBoardPage : global::Xamarin.Forms.ContentPage
	{
	}
}
