using Xamarin.Forms;
namespace DrameVik.Views {
	public partial class StatisticsHomePage : global::Xamarin.Forms.ContentPage {
		
		private static global::Xamarin.Forms.DataTemplate CreateCustomerRangeTemplate() {
			return new global::Xamarin.Forms.DataTemplate(() => {
				global::DrameVik.Views.Charts.CustomerRange customerRange = new global::DrameVik.Views.Charts.CustomerRange();
				customerRange.SetBinding(global::DrameVik.Views.Charts.CustomerRange.CustomerImageProperty, "Image");
				customerRange.SetBinding(global::DrameVik.Views.Charts.CustomerRange.MaximunValueProperty, "Target");
				customerRange.SetBinding(global::DrameVik.Views.Charts.CustomerRange.Color1Property, "Color1");
				customerRange.SetBinding(global::DrameVik.Views.Charts.CustomerRange.Color2Property, "Color2");
				customerRange.SetBinding(global::DrameVik.Views.Charts.CustomerRange.CurrentValueProperty, "Count");
				customerRange.SetBinding(global::DrameVik.Views.Charts.CustomerRange.Color3Property, "Color3");
				customerRange.SetBinding(global::DrameVik.Views.Charts.CustomerRange.Color4Property, "Color4");
				customerRange.SetBinding(global::DrameVik.Views.Charts.CustomerRange.CustomerTypeDescriptionProperty, "CustomerTypeDescription2");
				return customerRange;
			});
		}
	}
}
