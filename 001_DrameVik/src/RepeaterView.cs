/*
 * Vertical stack that builds one child view per item of ItemsSource from ItemTemplate. Children
 * are rebuilt only when ItemsSource is assigned a new value: ItemsChanged clears them and calls
 * ViewFor for each item. ItemTemplate must be set before ItemsSource, because changing the
 * template later, or adding items to the same collection, does not trigger a rebuild.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;


namespace DrameVik
{
    public class RepeaterView : StackLayout
    {
        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate),
            typeof(RepeaterView), null);

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(ICollection),
                typeof(RepeaterView), null, propertyChanged: ItemsChanged);




        public RepeaterView()
        {
            // Zero spacing so item views sit edge to edge.
            Spacing = 0;
        }

        public ICollection ItemsSource
        {
            get => (ICollection)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        /// <summary>
        /// Returns null when no template is set; template content may be a View or a ViewCell,
        /// whose View is used, and the item becomes its binding context.
        /// </summary>
        protected virtual View ViewFor(Object item)
        {
            View view = null;
            if (ItemTemplate != null)
            {
                var content = ItemTemplate.CreateContent();
                view = content is View ? content as View : ((ViewCell)content).View;
                view.BindingContext = item;
            }

            return view;
        }

        static void ItemsChanged(BindableObject bindable, Object oldValue, Object newValue)
        {
            RepeaterView view = bindable as RepeaterView;
            if (view == null)
                return;
            view.Children.Clear();
            ICollection target = (ICollection)newValue;
            if (target == null)
                return;
            foreach (Object itemObject in target)
            {
                View child = view.ViewFor(itemObject);
                if (child != null)
                    view.Children.Add(child);
            }
        }
    }
    }
