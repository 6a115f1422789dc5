/*
 * Builds the view tree for a filter panel in code. The panel has a row of action controls bound to
 * clean and apply commands, a "Filtrar Por" heading between separators, and two collapsible picker
 * sections inside a scroll view. LoadDataTemplate drives the build and calls the helper factories,
 * and every color comes through GetResource. All bindings give only a path, so they resolve
 * against whatever binding context the returned root ends up with. The two picker stacks are
 * registered in a name scope on the root so they can be found by name.
 */
using System.Collections.Generic;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.Expander;
using Syncfusion.XForms.TextInputLayout;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DrameVik.Views
{
	public partial class ValidationListPage : ContentPage
	{
		private StackLayout stckSpecialty;

		private StackLayout stckAddress;

		private sealed partial class hk
		{
			/// <summary>
			/// Each call creates a new root StackLayout and a new NameScope, so no views are shared
			/// between loads. The root is returned as object.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var root = new StackLayout();

				var container = new StackLayout
				{
					BackgroundColor = Color.White,
					Margin = new Thickness(0, 10, 0, 0),
					Orientation = StackOrientation.Vertical
				};

				var actionsGrid = new Grid
				{
					Margin = new Thickness(0, 4, 0, 0),
					HeightRequest = 55
				};
				// Star weights 0.3 and 0.7 split the width in proportion. On a 300-unit-wide grid,
				// column 0 gets 90 and column 1 gets 210. The close label and the button stack
				// both sit in column 1.
				actionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.3, GridUnitType.Star) });
				actionsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.7, GridUnitType.Star) });

				var cleanFiltersLabel = new Label
				{
					Text = "Limpiar Filtros",
					TextColor = (Color)GetResource("KangarooGray"),
					Margin = new Thickness(10, 0, 0, 0),
					IsVisible = false
				};
				Grid.SetColumn(cleanFiltersLabel, 0);
				actionsGrid.Children.Add(cleanFiltersLabel);

				var closeLabel = new Label
				{
					Text = "X",
					TextColor = Color.Black,
					VerticalOptions = LayoutOptions.End,
					IsVisible = false
				};
				Grid.SetColumn(closeLabel, 1);
				var closeTap = new TapGestureRecognizer();
				// Tapping the close label and pressing "Limpiar" both invoke the same CleanCommand
				// path.
				closeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("CleanCommand"));
				closeLabel.GestureRecognizers.Add(closeTap);
				actionsGrid.Children.Add(closeLabel);

				var buttonsStack = new StackLayout
				{
					Orientation = StackOrientation.Horizontal,
					Spacing = 5,
					HorizontalOptions = LayoutOptions.End
				};
				Grid.SetColumn(buttonsStack, 1);
				buttonsStack.Children.Add(CreateActionButton("Limpiar", "CleanCommand"));
				buttonsStack.Children.Add(CreateActionButton("Aplicar", "GoCommand"));
				actionsGrid.Children.Add(buttonsStack);

				container.Children.Add(actionsGrid);
				container.Children.Add(CreateSeparator());
				container.Children.Add(new Label
				{
					Text = "Filtrar Por",
					TextColor = Color.Black,
					FontAttributes = FontAttributes.Bold,
					Margin = new Thickness(20, 0, 0, 0)
				});
				container.Children.Add(CreateSeparator());

				var filtersStack = new StackLayout();

				// The out parameter returns the inner StackLayout that holds the picker, which is
				// registered by name further down. The expander itself is what goes into
				// filtersStack.
				var specialtyExpander = CreateFilterExpander("Tipo de Cliente", "ExpandedSpecialty", "CustomerTypes", "Label", "customertype", out var specialtyStack);
				specialtyExpander.DynamicSizeMode = DynamicSizeMode.Content;
				filtersStack.Children.Add(specialtyExpander);

				var addressExpander = CreateFilterExpander("Estatus", "ExpandedAddress", "StatusCollection", "Description", "Estatus", out var addressStack);
				addressExpander.AnimationEasing = AnimationEasing.SinInOut;
				filtersStack.Children.Add(addressExpander);

				container.Children.Add(new ScrollView { Content = filtersStack });
				root.Children.Add(container);

				// Names registered here belong to this root's own scope, so two loaded copies of
				// the template each carry their own stckSpecialty and stckAddress without
				// clashing.
				var nameScope = new NameScope();
				NameScope.SetNameScope(root, nameScope);
				((INameScope)nameScope).RegisterName("stckSpecialty", specialtyStack);
				// StyleId is set only when it is null, so an id the stack already has is kept.
				if (specialtyStack.StyleId == null)
				{
					specialtyStack.StyleId = "stckSpecialty";
				}
				((INameScope)nameScope).RegisterName("stckAddress", addressStack);
				if (addressStack.StyleId == null)
				{
					addressStack.StyleId = "stckAddress";
				}

				return root;
			}

			private SfButton CreateActionButton(string text, string commandPath)
			{
				var button = new SfButton
				{
					Margin = new Thickness(0, 0, 5, 0),
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.End,
					TextColor = Color.White,
					BorderColor = (Color)GetResource("KangarooBaseColor2"),
					BackgroundColor = (Color)GetResource("KangarooBaseColor2"),
					BorderWidth = 1,
					WidthRequest = 76,
					HeightRequest = 33,
					FontSize = 12,
					VerticalTextAlignment = TextAlignment.Start,
					Text = text
				};
				Grid.SetRow(button, 0);
				button.SetBinding(SfButton.CommandProperty, new Binding(commandPath));
				button.SetValue(SfBorder.CornerRadiusProperty, new Thickness(12));
				return button;
			}

			private BoxView CreateSeparator()
			{
				return new BoxView
				{
					HeightRequest = 2,
					WidthRequest = 100,
					BackgroundColor = (Color)GetResource("KangarooSeparator")
				};
			}

			/// <summary>
			/// Builds one collapsible section. The header is a 40-unit row with a 15-unit left
			/// gutter before the title. The content is a 1-unit divider row above a star row that
			/// holds contentStack. The title is also used as the input layout's hint.
			/// </summary>
			private SfExpander CreateFilterExpander(string title, string expandedPath, string itemsPath, string displayPath, string selectedPath, out StackLayout contentStack)
			{
				var expander = new SfExpander
				{
					HeaderBackgroundColor = Color.White
				};
				// Binding IsExpanded to expandedPath lets the binding context control whether the
				// section is open.
				expander.SetBinding(SfExpander.IsExpandedProperty, new Binding(expandedPath));

				var headerGrid = new Grid();
				headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
				headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(15) });
				headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

				var headerLabel = new Label
				{
					TextColor = Color.Black,
					Text = title,
					VerticalTextAlignment = TextAlignment.Center,
					VerticalOptions = LayoutOptions.CenterAndExpand,
					FontSize = 16
				};
				Grid.SetColumn(headerLabel, 1);
				headerGrid.Children.Add(headerLabel);
				expander.Header = headerGrid;

				var contentGrid = new Grid
				{
					BackgroundColor = Color.White
				};
				contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1) });
				contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

				var divider = new BoxView
				{
					Color = Color.FromRgb(209, 219, 225)
				};
				Grid.SetRow(divider, 0);
				contentGrid.Children.Add(divider);

				contentStack = new StackLayout
				{
					Orientation = StackOrientation.Vertical
				};
				Grid.SetRow(contentStack, 1);

				var inputLayout = new SfTextInputLayout
				{
					UnfocusedColor = (Color)GetResource("KangarooBaseColor2"),
					FocusedColor = (Color)GetResource("KangarooBaseColor1"),
					BackgroundColor = Color.Transparent,
					Hint = title
				};

				// Every section's picker gets this same title, whatever title is passed in.
				var picker = new Picker
				{
					Title = "  Producto",
					BackgroundColor = Color.Transparent
				};
				// The picker takes its items from itemsPath, shows each item's displayPath
				// property, and binds its selection to selectedPath.
				picker.SetBinding(Picker.ItemsSourceProperty, new Binding(itemsPath));
				picker.ItemDisplayBinding = new Binding(displayPath);
				picker.SetBinding(Picker.SelectedItemProperty, new Binding(selectedPath));

				inputLayout.InputView = picker;
				contentStack.Children.Add(inputLayout);
				contentGrid.Children.Add(contentStack);
				expander.Content = contentGrid;

				return expander;
			}

			/// <summary>
			/// Walks parentValues in order and returns the first match. For each entry it checks a
			/// VisualElement's own Resources first, then an Application's Resources. Only when no
			/// entry has the key does it fall back to Application.Current. Callers cast the result
			/// to Color, so a value of another type throws InvalidCastException at the call site.
			/// </summary>
			private object GetResource(string key)
			{
				foreach (var parent in parentValues)
				{
					if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var elementValue))
					{
						return elementValue;
					}
					if (parent is Application application && application.Resources != null && application.Resources.TryGetValue(key, out var applicationValue))
					{
						return applicationValue;
					}
				}
				if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var currentValue))
				{
					return currentValue;
				}
				// If no dictionary that was checked has the key, the whole template build fails
				// with this exception instead of using a default color.
				throw new KeyNotFoundException($"StaticResource not found for key {key}");
			}
		}
	}
}
