/*
 * Declares the named controls of an address-editing content view, connects them to the elements
 * loaded from its markup, and builds two templates in code for the address list.
 * __InitComponentRuntime first loads the markup into this view, then looks up each named element
 * and stores it in the matching public field, so every field is null until that call has run.
 * CreateAddressItemTemplate and CreateRightSwipeTemplate each return a DataTemplate whose factory
 * builds a fresh grid for each list item. The item grid gets its separator colour through
 * FindResource, which searches this view's resources first and then the application's. The swipe
 * template attaches rightImage2_BindingContextChanged to each delete image it creates.
 */
using Xamarin.Forms;
namespace DrameVik.Views.Templates
{
    /// <summary>
    /// CustomerAddressEdit
    /// </summary>
    public partial class CustomerAddressEdit : global::Xamarin.Forms.ContentView
    {
        #line 20 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        /// <summary>
        /// Like each field below, this is assigned only in __InitComponentRuntime, from the element
        /// with the same name in the markup, and is null before that call.
        /// </summary>
        public global::Xamarin.Forms.Label lblTitle;
        
        #line default
        #line hidden
        
        #line 43 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label SinDir;
        
        #line default
        #line hidden
        
        #line 45 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        /// <summary>
        /// The fields keep a label-then-control declaration order, here the label SinDir followed
        /// by this switch; the same order repeats for the pickers, entries and switches below.
        /// </summary>
        public global::Xamarin.Forms.Switch switchSindir;
        
        #line default
        #line hidden
        
        #line 56 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        /// <summary>
        /// Its type comes from the Syncfusion.SfAutoComplete.XForms library, so that package must
        /// be referenced for this class to compile.
        /// </summary>
        public global::Syncfusion.SfAutoComplete.XForms.SfAutoComplete autoComplete;
        
        #line default
        #line hidden
        
        #line 99 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label state;
        
        #line default
        #line hidden
        
        #line 104 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        /// <summary>
        /// First of seven KPickerBorderless fields, adpicker1 to adpicker7, each declared after one
        /// label; how they behave is decided by that type, not here.
        /// </summary>
        public global::DrameVik.KPickerBorderless adpicker1;
        
        #line default
        #line hidden
        
        #line 109 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label city;
        
        #line default
        #line hidden
        
        #line 114 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::DrameVik.KPickerBorderless adpicker2;
        
        #line default
        #line hidden
        
        #line 119 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label muni;
        
        #line default
        #line hidden
        
        #line 124 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::DrameVik.KPickerBorderless adpicker3;
        
        #line default
        #line hidden
        
        #line 129 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label zone;
        
        #line default
        #line hidden
        
        #line 134 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::DrameVik.KPickerBorderless adpicker4;
        
        #line default
        #line hidden
        
        #line 139 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label cp;
        
        #line default
        #line hidden
        
        #line 144 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::DrameVik.KPickerBorderless adpicker5;
        
        #line default
        #line hidden
        
        #line 149 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label bcrk;
        
        #line default
        #line hidden
        
        #line 154 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::DrameVik.KPickerBorderless adpicker6;
        
        #line default
        #line hidden
        
        #line 159 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label strt;
        
        #line default
        #line hidden
        
        #line 163 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        /// <summary>
        /// First of four KEntry fields, adtxt1 to adtxt4, each declared after one label.
        /// </summary>
        public global::DrameVik.KEntry adtxt1;
        
        #line default
        #line hidden
        
        #line 169 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label numext;
        
        #line default
        #line hidden
        
        #line 174 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::DrameVik.KEntry adtxt2;
        
        #line default
        #line hidden
        
        #line 180 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label numint;
        
        #line default
        #line hidden
        
        #line 185 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::DrameVik.KEntry adtxt3;
        
        #line default
        #line hidden
        
        #line 190 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label refe;
        
        #line default
        #line hidden
        
        #line 195 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::DrameVik.KEntry adtxt4;
        
        #line default
        #line hidden
        
        #line 200 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label addtype;
        
        #line default
        #line hidden
        
        #line 205 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::DrameVik.KPickerBorderless adpicker7;
        
        #line default
        #line hidden
        
        #line 222 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Label isprin;
        
        #line default
        #line hidden
        
        #line 224 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        public global::Xamarin.Forms.Switch switchprin;
        
        #line default
        #line hidden
        
        #line 229 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        /// <summary>
        /// Syncfusion list view; the two template factories below build item and swipe views of the
        /// kind such a list displays.
        /// </summary>
        public global::Syncfusion.ListView.XForms.SfListView lstAddress;
        
        #line default
        #line hidden
        
        #line 262 "..\..\..\..\..\Views\Templates\CustomerAddressEdit.xaml"
        /// <summary>
        /// Unlike the other fields it holds a template rather than a visual element, but it is
        /// looked up by name in the same way.
        /// </summary>
        public global::Xamarin.Forms.DataTemplate RightSwipeTemplate2;
        
        #line default
        #line hidden
        
        /// <summary>
        /// Populates every control field; it must run before any code reads those fields.
        /// </summary>
        private void __InitComponentRuntime()
        {
            // Must come first: loading the markup creates the elements and registers their names,
            // so a FindByName call made before it would find none of them.
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::DrameVik.Views.Templates.CustomerAddressEdit));
            // Each lookup uses the field's own name as the string and the declared control type;
            // renaming an element in the markup without changing the string here leaves the field
            // null.
            this.lblTitle = this.FindByName<global::Xamarin.Forms.Label>("lblTitle");
            this.SinDir = this.FindByName<global::Xamarin.Forms.Label>("SinDir");
            this.switchSindir = this.FindByName<global::Xamarin.Forms.Switch>("switchSindir");
            this.autoComplete = this.FindByName<global::Syncfusion.SfAutoComplete.XForms.SfAutoComplete>("autoComplete");
            this.state = this.FindByName<global::Xamarin.Forms.Label>("state");
            this.adpicker1 = this.FindByName<global::DrameVik.KPickerBorderless>("adpicker1");
            this.city = this.FindByName<global::Xamarin.Forms.Label>("city");
            this.adpicker2 = this.FindByName<global::DrameVik.KPickerBorderless>("adpicker2");
            this.muni = this.FindByName<global::Xamarin.Forms.Label>("muni");
            this.adpicker3 = this.FindByName<global::DrameVik.KPickerBorderless>("adpicker3");
            this.zone = this.FindByName<global::Xamarin.Forms.Label>("zone");
            this.adpicker4 = this.FindByName<global::DrameVik.KPickerBorderless>("adpicker4");
            this.cp = this.FindByName<global::Xamarin.Forms.Label>("cp");
            this.adpicker5 = this.FindByName<global::DrameVik.KPickerBorderless>("adpicker5");
            this.bcrk = this.FindByName<global::Xamarin.Forms.Label>("bcrk");
            this.adpicker6 = this.FindByName<global::DrameVik.KPickerBorderless>("adpicker6");
            this.strt = this.FindByName<global::Xamarin.Forms.Label>("strt");
            this.adtxt1 = this.FindByName<global::DrameVik.KEntry>("adtxt1");
            this.numext = this.FindByName<global::Xamarin.Forms.Label>("numext");
            this.adtxt2 = this.FindByName<global::DrameVik.KEntry>("adtxt2");
            this.numint = this.FindByName<global::Xamarin.Forms.Label>("numint");
            this.adtxt3 = this.FindByName<global::DrameVik.KEntry>("adtxt3");
            this.refe = this.FindByName<global::Xamarin.Forms.Label>("refe");
            this.adtxt4 = this.FindByName<global::DrameVik.KEntry>("adtxt4");
            this.addtype = this.FindByName<global::Xamarin.Forms.Label>("addtype");
            this.adpicker7 = this.FindByName<global::DrameVik.KPickerBorderless>("adpicker7");
            this.isprin = this.FindByName<global::Xamarin.Forms.Label>("isprin");
            this.switchprin = this.FindByName<global::Xamarin.Forms.Switch>("switchprin");
            this.lstAddress = this.FindByName<global::Syncfusion.ListView.XForms.SfListView>("lstAddress");
            this.RightSwipeTemplate2 = this.FindByName<global::Xamarin.Forms.DataTemplate>("RightSwipeTemplate2");
        }
        
        /// <summary>
        /// Item template of the address list: type, description, main-address mark and separator.
        /// </summary>
        private global::Xamarin.Forms.DataTemplate CreateAddressItemTemplate()
        {
            // The lambda runs each time an item view is created, so every item gets its own grid
            // and labels, and the bindings set below resolve against that item's data object.
            return new global::Xamarin.Forms.DataTemplate(() =>
            {
                var grid = new global::Xamarin.Forms.Grid
                {
                    Padding = new global::Xamarin.Forms.Thickness(10)
                };
                // Rows 0 and 1 share equally whatever height remains after row 2, which sizes to
                // the separator; with 60 units left, each text row gets 30.
                grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(1, global::Xamarin.Forms.GridUnitType.Star) });
                grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = new global::Xamarin.Forms.GridLength(1, global::Xamarin.Forms.GridUnitType.Star) });
                grid.RowDefinitions.Add(new global::Xamarin.Forms.RowDefinition { Height = global::Xamarin.Forms.GridLength.Auto });
                // The 0.8 and 0.2 star widths split the space 4 to 1: in a 300-wide cell, 10
                // padding on each side leaves 280, giving 224 for the text column and 56 for the
                // image column.
                grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(0.8, global::Xamarin.Forms.GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new global::Xamarin.Forms.ColumnDefinition { Width = new global::Xamarin.Forms.GridLength(0.2, global::Xamarin.Forms.GridUnitType.Star) });
                
                var typeLabel = new global::Xamarin.Forms.Label
                {
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start,
                    FontAttributes = global::Xamarin.Forms.FontAttributes.Bold,
                    FontSize = global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Label)),
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center
                };
                // Text comes from the item's AddressTypeDescription property; if the item has no
                // such property, the binding yields no text and the label stays empty.
                typeLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "AddressTypeDescription");
                global::Xamarin.Forms.Grid.SetColumn(typeLabel, 0);
                global::Xamarin.Forms.Grid.SetRow(typeLabel, 0);
                grid.Children.Add(typeLabel);
                
                var descriptionLabel = new global::Xamarin.Forms.Label
                {
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Start,
                    FontSize = global::Xamarin.Forms.Device.GetNamedSize(global::Xamarin.Forms.NamedSize.Small, typeof(global::Xamarin.Forms.Label)),
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center
                };
                descriptionLabel.SetBinding(global::Xamarin.Forms.Label.TextProperty, "AddressDescription");
                global::Xamarin.Forms.Grid.SetColumn(descriptionLabel, 0);
                global::Xamarin.Forms.Grid.SetRow(descriptionLabel, 1);
                grid.Children.Add(descriptionLabel);
                
                // A plain file name, so the image is loaded from the platform's bundled image
                // resources.
                var mainImage = new global::Xamarin.Forms.Image
                {
                    Source = "selected2.png"
                };
                // Spanning rows 0 and 1 in column 1 places the mark beside both text lines.
                global::Xamarin.Forms.Grid.SetRowSpan(mainImage, 2);
                global::Xamarin.Forms.Grid.SetRow(mainImage, 0);
                global::Xamarin.Forms.Grid.SetColumn(mainImage, 1);
                // IsVisible takes a bool, so EsPrincipal must be a boolean on the item; the mark
                // appears only for items where it is true.
                mainImage.SetBinding(global::Xamarin.Forms.VisualElement.IsVisibleProperty, "EsPrincipal");
                grid.Children.Add(mainImage);
                
                var separator = new global::Xamarin.Forms.BoxView
                {
                    // The 8-unit top margin keeps the 1-unit line clear of the text rows above.
                    Margin = new global::Xamarin.Forms.Thickness(0, 8, 0, 0),
                    HeightRequest = 1,
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.FillAndExpand
                };
                global::Xamarin.Forms.Grid.SetRow(separator, 2);
                global::Xamarin.Forms.Grid.SetColumn(separator, 0);
                // Spanning both columns makes the line run under the text and the image alike.
                global::Xamarin.Forms.Grid.SetColumnSpan(separator, 2);
                // The colour is looked up each time an item view is built, not when the template
                // is created. If the key is in neither dictionary, FindResource returns null and
                // unboxing null to Color throws.
                separator.BackgroundColor = (global::Xamarin.Forms.Color)this.FindResource("KangarooSeparator");
                grid.Children.Add(separator);
                
                return grid;
            });
        }
        
        /// <summary>
        /// Right swipe template of the address list with the delete image.
        /// </summary>
        private global::Xamarin.Forms.DataTemplate CreateRightSwipeTemplate()
        {
            // As with the item template, each swipe view gets its own grid and image, built by
            // this lambda.
            return new global::Xamarin.Forms.DataTemplate(() =>
            {
                var grid = new global::Xamarin.Forms.Grid
                {
                    // FromRgb takes three components from 0 to 255 and fills the whole swipe area
                    // with that colour.
                    BackgroundColor = global::Xamarin.Forms.Color.FromRgb(220, 89, 95),
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Fill,
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.Fill
                };
                
                // The inner grid is centred in the outer one, so the image sits in the middle of
                // the swipe area whatever its size.
                var innerGrid = new global::Xamarin.Forms.Grid
                {
                    VerticalOptions = global::Xamarin.Forms.LayoutOptions.Center,
                    HorizontalOptions = global::Xamarin.Forms.LayoutOptions.Center
                };
                
                var deleteImage = new global::Xamarin.Forms.Image
                {
                    // Fixed 35 by 35 size, so the image does not stretch with the swipe area.
                    HeightRequest = 35,
                    WidthRequest = 35,
                    BackgroundColor = global::Xamarin.Forms.Color.Transparent,
                    Source = "Delete.png"
                };
                global::Xamarin.Forms.Grid.SetColumn(deleteImage, 0);
                global::Xamarin.Forms.Grid.SetRow(deleteImage, 0);
                // The handler is attached to every image this template creates, and it runs
                // whenever that image's binding context changes, as it does when the swipe view is
                // bound to an item.
                deleteImage.BindingContextChanged += this.rightImage2_BindingContextChanged;
                
                innerGrid.Children.Add(deleteImage);
                grid.Children.Add(innerGrid);
                
                return grid;
            });
        }
        
        /// <summary>
        /// Resolves a resource key by searching only two dictionaries: this view's and then the
        /// running application's.
        /// </summary>
        private object FindResource(string key)
        {
            object value;
            // Checked first, so a key defined on this view wins over the same key at application
            // level.
            if (this.Resources != null && this.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            // Each link is checked for null, so a missing Application instance or dictionary leads
            // to the null result below instead of an exception.
            if (global::Xamarin.Forms.Application.Current != null && global::Xamarin.Forms.Application.Current.Resources != null && global::Xamarin.Forms.Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            // Resources defined on containing pages or layouts are not searched, so a key that
            // exists only there also ends up here.
            return null;
        }
    }
}
