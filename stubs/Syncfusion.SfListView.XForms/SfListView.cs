// Stand-in for Syncfusion's SfListView (Syncfusion.ListView.XForms): builds one view per item of ItemsSource
// from ItemTemplate (a DataTemplate or DataTemplateSelector) and keeps them as its Children, each row a small
// stack holding the item view (and the swipe view while the row is swiped). TapItem and SwipeItem stand in
// for the finger: they raise ItemTapped, SelectionChanging/SelectionChanged and SwipeStarted/SwipeEnded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public class SfListView : StackLayout
    {
        static void Rebuild(BindableObject b, object o, object n) => ((SfListView)b).Rebuild();

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null,
            propertyChanged: (b, o, n) => ((SfListView)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null, propertyChanged: Rebuild);
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SfListView)b).OnSelectedItemChanged(n));
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);
        /// <summary>
        /// SelectionGesture is only stored in this stub: TapItem selects on a single tap even when
        /// this is DoubleTap, unlike SfListView, which then selects only on a double tap.
        /// </summary>
        public static readonly BindableProperty SelectionGestureProperty = BindableProperty.Create(nameof(SelectionGesture), typeof(TouchGesture), typeof(SfListView), TouchGesture.Tap);
        /// <summary>
        /// SelectionBackgroundColor is only stored here and no row is painted with it, whereas
        /// SfListView fills the selected row with this colour.
        /// </summary>
        public static readonly BindableProperty SelectionBackgroundColorProperty = BindableProperty.Create(nameof(SelectionBackgroundColor), typeof(Color), typeof(SfListView), Color.Default);
        /// <summary>
        /// ItemSize and AutoFitMode are only stored in this stub, so each row takes the height its
        /// own view asks for, while SfListView gives every row the height ItemSize unless
        /// AutoFitMode is Height.
        /// </summary>
        public static readonly BindableProperty ItemSizeProperty = BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(SfListView), 48d);
        public static readonly BindableProperty AutoFitModeProperty = BindableProperty.Create(nameof(AutoFitMode), typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);
        public static readonly BindableProperty AllowSwipingProperty = BindableProperty.Create(nameof(AllowSwiping), typeof(bool), typeof(SfListView), false);
        public static readonly BindableProperty SwipeOffsetProperty = BindableProperty.Create(nameof(SwipeOffset), typeof(double), typeof(SfListView), 100d);
        public static readonly BindableProperty SwipeThresholdProperty = BindableProperty.Create(nameof(SwipeThreshold), typeof(double), typeof(SfListView), 0d);
        public static readonly BindableProperty LeftSwipeTemplateProperty = BindableProperty.Create(nameof(LeftSwipeTemplate), typeof(DataTemplate), typeof(SfListView), null);
        public static readonly BindableProperty RightSwipeTemplateProperty = BindableProperty.Create(nameof(RightSwipeTemplate), typeof(DataTemplate), typeof(SfListView), null);
        /// <summary>
        /// IsBusy is only stored here, whereas SfListView shows a busy indicator at the end of the
        /// list while it is true.
        /// </summary>
        public static readonly BindableProperty IsBusyProperty = BindableProperty.Create(nameof(IsBusy), typeof(bool), typeof(SfListView), false);
        public static readonly BindableProperty LoadMoreOptionProperty = BindableProperty.Create(nameof(LoadMoreOption), typeof(LoadMoreOption), typeof(SfListView), LoadMoreOption.None);
        public static readonly BindableProperty LoadMoreCommandProperty = BindableProperty.Create(nameof(LoadMoreCommand), typeof(ICommand), typeof(SfListView), null);
        public static readonly BindableProperty LoadMoreCommandParameterProperty = BindableProperty.Create(nameof(LoadMoreCommandParameter), typeof(object), typeof(SfListView), null);
        public static readonly BindableProperty LayoutManagerProperty = BindableProperty.Create(nameof(LayoutManager), typeof(LayoutBase), typeof(SfListView), null,
            defaultValueCreator: b => new LayoutBase());
        /// <summary>
        /// DragStartMode is only stored and ItemDragging is never raised in this stub, so rows
        /// cannot be dragged as they can in SfListView.
        /// </summary>
        public static readonly BindableProperty DragStartModeProperty = BindableProperty.Create(nameof(DragStartMode), typeof(DragStartMode), typeof(SfListView), DragStartMode.None);
        public static readonly BindableProperty FocusBorderThicknessProperty = BindableProperty.Create(nameof(FocusBorderThickness), typeof(Thickness), typeof(SfListView), default(Thickness));
        /// <summary>
        /// This stub has no scrolling, so both scroll bar visibilities are only stored, whereas
        /// SfListView shows or hides its scroll bars by them.
        /// </summary>
        public static readonly BindableProperty VerticalScrollBarVisibilityProperty = BindableProperty.Create(nameof(VerticalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(SfListView), ScrollBarVisibility.Default);
        public static readonly BindableProperty HorizontalScrollBarVisibilityProperty = BindableProperty.Create(nameof(HorizontalScrollBarVisibility), typeof(ScrollBarVisibility), typeof(SfListView), ScrollBarVisibility.Default);

        readonly List<object> items = new List<object>();
        readonly List<object> selected = new List<object>();
        bool selecting;
        StackLayout swipedRow;
        readonly Dictionary<DataTemplate, View> swipeViews = new Dictionary<DataTemplate, View>();

        public SfListView()
        {
            Spacing = 0;
            DataSource = new Syncfusion.DataSource.DataSource(items);
        }

        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler<ItemSelectionChangingEventArgs> SelectionChanging;
        public event EventHandler<ItemSelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<SwipeStartedEventArgs> SwipeStarted;
        public event EventHandler<SwipeEndedEventArgs> SwipeEnded;
        public event EventHandler<ItemDraggingEventArgs> ItemDragging;

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public TouchGesture SelectionGesture { get => (TouchGesture)GetValue(SelectionGestureProperty); set => SetValue(SelectionGestureProperty, value); }
        public Color SelectionBackgroundColor { get => (Color)GetValue(SelectionBackgroundColorProperty); set => SetValue(SelectionBackgroundColorProperty, value); }
        public double ItemSize { get => (double)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }
        public AutoFitMode AutoFitMode { get => (AutoFitMode)GetValue(AutoFitModeProperty); set => SetValue(AutoFitModeProperty, value); }
        public bool AllowSwiping { get => (bool)GetValue(AllowSwipingProperty); set => SetValue(AllowSwipingProperty, value); }
        public double SwipeOffset { get => (double)GetValue(SwipeOffsetProperty); set => SetValue(SwipeOffsetProperty, value); }
        public double SwipeThreshold { get => (double)GetValue(SwipeThresholdProperty); set => SetValue(SwipeThresholdProperty, value); }
        public DataTemplate LeftSwipeTemplate { get => (DataTemplate)GetValue(LeftSwipeTemplateProperty); set => SetValue(LeftSwipeTemplateProperty, value); }
        public DataTemplate RightSwipeTemplate { get => (DataTemplate)GetValue(RightSwipeTemplateProperty); set => SetValue(RightSwipeTemplateProperty, value); }
        public bool IsBusy { get => (bool)GetValue(IsBusyProperty); set => SetValue(IsBusyProperty, value); }
        public LoadMoreOption LoadMoreOption { get => (LoadMoreOption)GetValue(LoadMoreOptionProperty); set => SetValue(LoadMoreOptionProperty, value); }
        public ICommand LoadMoreCommand { get => (ICommand)GetValue(LoadMoreCommandProperty); set => SetValue(LoadMoreCommandProperty, value); }
        public object LoadMoreCommandParameter { get => GetValue(LoadMoreCommandParameterProperty); set => SetValue(LoadMoreCommandParameterProperty, value); }
        public LayoutBase LayoutManager { get => (LayoutBase)GetValue(LayoutManagerProperty); set => SetValue(LayoutManagerProperty, value); }
        public DragStartMode DragStartMode { get => (DragStartMode)GetValue(DragStartModeProperty); set => SetValue(DragStartModeProperty, value); }
        public Thickness FocusBorderThickness { get => (Thickness)GetValue(FocusBorderThicknessProperty); set => SetValue(FocusBorderThicknessProperty, value); }
        public ScrollBarVisibility VerticalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); set => SetValue(VerticalScrollBarVisibilityProperty, value); }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get => (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); set => SetValue(HorizontalScrollBarVisibilityProperty, value); }

        // The items as shown, the same order as Children.
        public Syncfusion.DataSource.DataSource DataSource { get; }

        public DragDropController DragDropController { get; } = new DragDropController();

        // The finger taps row N: ItemTapped, then the selection. The app's lists set SelectionMode None and
        // still open the tapped row through their SelectedItem binding, so None selects as Single does.
        public void TapItem(int index)
        {
            object item = items[index];
            ItemTapped?.Invoke(this, new ItemTappedEventArgs { ItemData = item });
            var changing = new ItemSelectionChangingEventArgs();
            SelectionChanging?.Invoke(this, changing);
            if (changing.Cancel)
                return;
            var added = new List<object>();
            var removed = new List<object>();
            if (SelectionMode == SelectionMode.Multiple && selected.Remove(item))
            {
                removed.Add(item);
            }
            else
            {
                if (SelectionMode != SelectionMode.Multiple)
                {
                    removed.AddRange(selected);
                    selected.Clear();
                }
                selected.Add(item);
                added.Add(item);
            }
            selecting = true;
            SelectedItem = selected.Count > 0 ? selected[selected.Count - 1] : null;
            selecting = false;
            SelectionChanged?.Invoke(this, new ItemSelectionChangedEventArgs { AddedItems = added, RemovedItems = removed });
        }

        // The finger swipes row N: toward the left shows RightSwipeTemplate, toward the right LeftSwipeTemplate.
        public void SwipeItem(int index, bool toLeft)
        {
            DataTemplate template = toLeft ? RightSwipeTemplate : LeftSwipeTemplate;
            if (!AllowSwiping || template == null)
                return;
            object item = items[index];
            var started = new SwipeStartedEventArgs { ItemData = item };
            SwipeStarted?.Invoke(this, started);
            if (started.Cancel)
                return;
            ResetSwipe(false);
            swipedRow = (StackLayout)Children[index];
            // One swipe view per template, moved to the swiped row and bound to its item.
            if (!swipeViews.TryGetValue(template, out View view))
                swipeViews[template] = view = CreateView(template, item);
            view.BindingContext = item;
            swipedRow.Children.Add(view);
            SwipeEnded?.Invoke(this, new SwipeEndedEventArgs { ItemIndex = index, ItemData = item, SwipeOffset = toLeft ? -SwipeOffset : SwipeOffset });
        }

        // The finger scrolls to the end of the list: with AutoOnScroll the list asks for more items.
        public void ScrollToEnd()
        {
            if (LoadMoreOption == LoadMoreOption.AutoOnScroll && LoadMoreCommand != null && LoadMoreCommand.CanExecute(LoadMoreCommandParameter))
                LoadMoreCommand.Execute(LoadMoreCommandParameter);
        }

        /// <summary>
        /// The swipe view is removed at once and animate is ignored here, whereas SfListView can
        /// animate the row sliding back.
        /// </summary>
        public void ResetSwipe(bool animate = true)
        {
            if (swipedRow != null && swipedRow.Children.Count > 1)
                swipedRow.Children.RemoveAt(1);
            swipedRow = null;
        }

        void OnSelectedItemChanged(object value)
        {
            if (selecting)
                return;
            selected.Clear();
            if (value != null)
                selected.Add(value);
        }

        void OnItemsSourceChanged(INotifyCollectionChanged old, INotifyCollectionChanged now)
        {
            if (old != null)
                old.CollectionChanged -= OnCollectionChanged;
            if (now != null)
                now.CollectionChanged += OnCollectionChanged;
            Rebuild();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewStartingIndex >= 0 && e.NewStartingIndex <= items.Count)
            {
                for (int i = 0; i < e.NewItems.Count; i++)
                    Insert(e.NewStartingIndex + i, e.NewItems[i]);
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove && e.OldStartingIndex >= 0 && e.OldStartingIndex + e.OldItems.Count <= items.Count)
            {
                for (int i = 0; i < e.OldItems.Count; i++)
                {
                    items.RemoveAt(e.OldStartingIndex);
                    Children.RemoveAt(e.OldStartingIndex);
                }
            }
            else
            {
                Rebuild();
            }
        }

        void Rebuild()
        {
            swipedRow = null;
            items.Clear();
            Children.Clear();
            if (ItemsSource == null)
                return;
            foreach (object item in ItemsSource)
                Insert(items.Count, item);
        }

        void Insert(int index, object item)
        {
            items.Insert(index, item);
            var row = new StackLayout { Spacing = 0 };
            row.Children.Add(CreateView(ItemTemplate, item));
            Children.Insert(index, row);
        }

        View CreateView(DataTemplate template, object item)
        {
            if (template is DataTemplateSelector selector)
                template = selector.SelectTemplate(item, this);
            object content = template?.CreateContent();
            View view = content is ViewCell cell ? cell.View : content as View;
            if (view == null)
                view = new Label { Text = item?.ToString() };
            view.BindingContext = item;
            return view;
        }
    }
}
