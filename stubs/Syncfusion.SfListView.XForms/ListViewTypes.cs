// Stand-in for the enums, event arguments and helpers of Syncfusion's SfListView (Syncfusion.ListView.XForms)
// that the app uses.
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum SelectionMode { None, Single, Multiple }

    public enum TouchGesture { Tap, DoubleTap }

    public enum AutoFitMode { None, Height }

    public enum LoadMoreOption { None, AutoOnScroll }

    public enum ScrollToPosition { Start, Center }

    public enum DragAction { Start, Dragging, Drop }

    [Flags]
    public enum DragStartMode { None = 0, OnHold = 1, OnDragIndicator = 2 }

    public class ItemTappedEventArgs : EventArgs
    {
        public object ItemData { get; internal set; }
    }

    public class ItemSelectionChangingEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class ItemSelectionChangedEventArgs : EventArgs
    {
        public IList<object> AddedItems { get; internal set; }
        public IList<object> RemovedItems { get; internal set; }
    }

    public class SwipeStartedEventArgs : EventArgs
    {
        public object ItemData { get; internal set; }
        public bool Cancel { get; set; }
    }

    public class SwipeEndedEventArgs : EventArgs
    {
        public int ItemIndex { get; internal set; }
        public object ItemData { get; internal set; }
        public double SwipeOffset { get; internal set; }
    }

    public class ItemDraggingEventArgs : EventArgs
    {
        public DragAction Action { get; internal set; }
        public int OldIndex { get; internal set; }
    }

    // Whether a drop reorders the list's source.
    public class DragDropController
    {
        public bool UpdateSource { get; set; }
    }

    // How the rows are laid out. The text screen shows every row, so there is nothing to scroll to.
    public class LayoutBase
    {
        public void ScrollToRowIndex(int rowIndex, ScrollToPosition position, bool disableAnimation)
        {
        }
    }

    // A handle the user drags a row by; ListView is the list it belongs to.
    public class DragIndicatorView : ContentView
    {
        public static readonly BindableProperty ListViewProperty = BindableProperty.Create(nameof(ListView), typeof(SfListView), typeof(DragIndicatorView), null);

        public SfListView ListView { get => (SfListView)GetValue(ListViewProperty); set => SetValue(ListViewProperty, value); }
    }
}

namespace Syncfusion.XForms.ListView
{
    internal static class NamespaceMarker { }
}

namespace Syncfusion.SfListView.XForms
{
    internal static class NamespaceMarker { }
}
