/*
 * Builds the sections of the visit screens in code. The EventSection base puts a bold title from
 * the configuration row's Label above a body stack, and its Add helpers append bound labels,
 * pickers, two-way entries and read-only lists to that body. Each subclass picks the helpers and
 * binding paths for one kind of section, so a section's content depends only on the paths its
 * constructor passes. All bindings are relative and resolve against whatever BindingContext the
 * section inherits.
 */
using DrameVik.Models;
using Syncfusion.ListView.XForms;
using Xamarin.Forms;

namespace DrameVik.Views.Templates
{
    /// <summary>
    /// A section of the visit screens: the section's label from its configuration row, then the
    /// view model's values for it (its BindingContext is the page's view model).
    /// </summary>
    public class EventSection : ContentView
    {
        /// <summary>
        /// Subclasses add to _body, not to Content, so their controls always sit under the title.
        /// </summary>
        protected readonly StackLayout _body = new StackLayout { Spacing = 10 };

        /// <summary>
        /// model must not be null, and only its Label is read.
        /// </summary>
        public EventSection(CrmConfigModel model)
        {
            var title = new Label { Text = model.Label, FontSize = 21, FontAttributes = FontAttributes.Bold };
            title.SetDynamicResource(Label.TextColorProperty, "KangarooColor2");
            Content = new StackLayout { Children = { title, _body } };
        }

        protected void AddLabel(string path)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            _body.Children.Add(label);
        }

        protected void AddPicker(string title, string items, string selected)
        {
            // Items are shown by their Description property, so the collection at items must hold
            // objects that have one.
            var picker = new KPickerBorderless { Title = title, ItemDisplayBinding = new Binding("Description") };
            picker.SetBinding(Picker.ItemsSourceProperty, items);
            picker.SetBinding(Picker.SelectedItemProperty, selected);
            _body.Children.Add(picker);
        }

        protected void AddEntry(string placeholder, string path)
        {
            var entry = new KEntry { Placeholder = placeholder };
            // With TwoWay, typing writes back to the property at path.
            entry.SetBinding(Entry.TextProperty, path, BindingMode.TwoWay);
            _body.Children.Add(entry);
        }

        /// <summary>
        /// A list of the collection at itemsPath, one row per item with the item's values at paths.
        /// </summary>
        protected void AddList(string itemsPath, params string[] paths)
        {
            // Selection is off, so the rows only display values.
            var list = new SfListView
            {
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.None,
                ItemTemplate = new DataTemplate(() =>
                {
                    var row = new StackLayout { Orientation = StackOrientation.Horizontal };
                    foreach (var path in paths)
                    {
                        var label = new Label();
                        label.SetBinding(Label.TextProperty, path);
                        row.Children.Add(label);
                    }
                    return row;
                })
            };
            // itemsPath resolves on the section's context, while each row's paths resolve on that
            // row's own item.
            list.SetBinding(SfListView.ItemsSourceProperty, itemsPath);
            _body.Children.Add(list);
        }
    }

    public class EventDetInfo : EventSection
    {
        public EventDetInfo(CrmConfigModel model) : base(model)
        {
            // These are six read-only lines about SelectedItem, and they stay empty while
            // SelectedItem is null.
            AddLabel("SelectedItem.ProgramDateTimeDescription");
            AddLabel("SelectedItem.RegisterDateTimeDescription");
            AddLabel("SelectedItem.ERegisterTypeDescription");
            AddLabel("SelectedItem.ContactInDescription");
            AddLabel("SelectedItem.Objective");
            AddLabel("SelectedItem.Comments");
        }
    }

    public class EventDetPromo : EventSection
    {
        public EventDetPromo(CrmConfigModel model) : base(model)
        {
            AddList("EventProductCollection", "ProductName");
        }
    }

    public class EventDetMaterial : EventSection
    {
        public EventDetMaterial(CrmConfigModel model) : base(model)
        {
            AddList("EventMaterialCollection", "ProductName", "Quantity");
        }
    }

    public class EventDetNote : EventSection
    {
        public EventDetNote(CrmConfigModel model) : base(model)
        {
            AddList("EventNoteCollection", "TDescription", "Note");
        }
    }

    public class EventDetInventory : EventSection
    {
        public EventDetInventory(CrmConfigModel model) : base(model)
        {
            AddList("EventInventoryCollection", "ProductDescription", "Inventory");
            // Tapping opens the inventory viewer (EventInventoryPage).
            var open = new TapGestureRecognizer();
            // The command comes from the section's context rather than from a list item, since the
            // image sits outside the list.
            open.SetBinding(TapGestureRecognizer.CommandProperty, "TapEventInventory");
            var image = new Image { Source = "btnmas.png" };
            image.GestureRecognizers.Add(open);
            _body.Children.Add(image);
        }
    }

    public class EventDetMultiple : EventSection
    {
        public EventDetMultiple(CrmConfigModel model) : base(model)
        {
            AddList("CustomerRelations", "Description");
        }
    }

    /// <summary>
    /// The information section of an express visit: the same fields as EventEditInfo.
    /// </summary>
    public class EventEditInfo2 : EventEditInfo
    {
        /// <summary>
        /// This section adds no fields of its own, so everything it shows comes from
        /// EventEditInfo's constructor.
        /// </summary>
        public EventEditInfo2(CrmConfigModel model) : base(model)
        {
        }
    }

    /// <summary>
    /// The information section of a virtual visit: objective and comment, as in EventEditInfo.
    /// </summary>
    public class EventVirtualCallEditInfo : EventSection
    {
        public EventVirtualCallEditInfo(CrmConfigModel model) : base(model)
        {
            // Each field pairs a picker of preset choices with a free-text entry. Picker choices
            // go to Objective and Comment on the context, and typed text goes to Objective2 and
            // Comment2 on SelectedItem.
            AddPicker("Objetivo", "ObjectiveCollection", "Objective");
            AddEntry("Objetivo", "SelectedItem.Objective2");
            AddPicker("Comentario", "CommentsCollection", "Comment");
            AddEntry("Comentario", "SelectedItem.Comment2");
        }
    }

    public class EventVirtualCallEditPromo : EventSection
    {
        public EventVirtualCallEditPromo(CrmConfigModel model) : base(model)
        {
            AddList("EventProductCollection", "ProductName");
        }
    }
}
