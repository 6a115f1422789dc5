// Stand-in for the Syncfusion data grid (assembly Syncfusion.SfDataGrid.XForms) of the customer search,
// relationship and inventory pages: its rows are the items of ItemsSource, read as text through the columns'
// MappingName, and a host's finger calls TapRow(n), which selects row n (unless SelectionMode is None) and raises
// GridDoubleTapped. Drawing, sizing and scrolling are left to the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.SfDataGrid.XForms
{
    public enum SelectionMode
    {
        None,
        Single
    }

    public enum ColumnSizer
    {
        Star,
        Auto
    }

    public enum NavigationMode
    {
        Row
    }

    public enum VerticalOverScrollMode
    {
        Bounce
    }

    public enum ScrollState
    {
        Idle
    }

    public class SfDataGrid : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(object), typeof(SfDataGrid));
        public static readonly BindableProperty AllowEditingProperty = BindableProperty.Create(nameof(AllowEditing), typeof(bool), typeof(SfDataGrid), false);

        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public bool AllowEditing { get => (bool)GetValue(AllowEditingProperty); set => SetValue(AllowEditingProperty, value); }
        public IList<GridTextColumn> Columns { get; } = new List<GridTextColumn>();
        public bool AutoGenerateColumns { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public ColumnSizer ColumnSizer { get; set; }
        public NavigationMode NavigationMode { get; set; }
        public VerticalOverScrollMode VerticalOverScrollMode { get; set; }
        public bool HorizontalScrollBarVisibility { get; set; }
        public double HeaderRowHeight { get; set; }
        public double RowHeight { get; set; }
        public DataGridStyle GridStyle { get; set; }
        public GridColumnSizer GridColumnSizer { get; } = new GridColumnSizer();
        public object SelectedItem { get; private set; }

        public event EventHandler<GridDoubleTappedEventArgs> GridDoubleTapped;
        public event EventHandler<GridSelectionChangedEventArgs> SelectionChanged;
        public event EventHandler<QueryRowHeightEventArgs> QueryRowHeight;
        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;

        // The rows: the items of ItemsSource as they are now.
        public IList<object> Rows => (ItemsSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();

        // Row N as text: each column's value on the item, separated by " | ".
        public string RowText(int row)
        {
            var item = Rows[row];
            return string.Join(" | ", Columns.Select(c => item.GetType().GetProperty(c.MappingName)?.GetValue(item)));
        }

        public void TapRow(int row)
        {
            var item = Rows[row];
            if (SelectionMode != SelectionMode.None && item != SelectedItem)
            {
                SelectedItem = item;
                SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs { AddedItems = new List<object> { item } });
            }
            GridDoubleTapped?.Invoke(this, new GridDoubleTappedEventArgs { RowData = item });
        }

        // Rows are not measured here: every row has RowHeight.
        public double GetRowHeight(int rowIndex, object options = null)
        {
            return RowHeight;
        }

        // Cells are not edited in place here, so there is no edit to end.
        public void EndEdit()
        {
        }

        public void ScrollToColumnIndex(int columnIndex, bool animated, ScrollToPosition position)
        {
        }
    }

    public class GridTextColumn
    {
        public string MappingName { get; set; }
        public string HeaderText { get; set; }
        public bool AllowEditing { get; set; }
        public ColumnSizer ColumnSizer { get; set; }
        public double HeaderCellTextSize { get; set; }
        public double CellTextSize { get; set; }
        public string HeaderFont { get; set; }
        public string RecordFont { get; set; }
        public FontAttributes HeaderFontAttribute { get; set; }
        public FontAttributes FontAttribute { get; set; }
    }

    // The app derives its grid styles from this one.
    public class DataGridStyle
    {
        public virtual Color GetHeaderBackgroundColor()
        {
            return Color.Default;
        }

        public virtual Color GetLoadMoreViewBackgroundColor()
        {
            return Color.Default;
        }
    }

    // Column widths are the host's to lay out.
    public class GridColumnSizer
    {
        public void Refresh(bool animated)
        {
        }
    }

    public class GridDoubleTappedEventArgs : EventArgs
    {
        public object RowData { get; internal set; }
    }

    public class GridSelectionChangedEventArgs : EventArgs
    {
        public IList<object> AddedItems { get; internal set; }
    }

    public class QueryRowHeightEventArgs : EventArgs
    {
        public int RowIndex { get; internal set; }
        public double Height { get; set; }
        public bool Handled { get; set; }
    }

    public class ScrollStateChangedEventArgs : EventArgs
    {
        public ScrollState ScrollState { get; internal set; }
    }
}

namespace Syncfusion.SfDataGrid.XForms.Control
{
    // MessageListPage imports this namespace and uses nothing from it.
    internal class Placeholder
    {
    }
}
