// Stand-in for Syncfusion's DataSource (Syncfusion.DataSource): the items a list control shows, in the order
// shown. Also gives a type to the Syncfusion namespaces the app imports but takes nothing from.
using System.Collections;

namespace Syncfusion.DataSource
{
    public class DataSource
    {
        public DataSource(IList displayItems)
        {
            DisplayItems = displayItems;
        }

        public IList DisplayItems { get; }
    }
}

namespace Syncfusion.DataSource.Extensions
{
    internal static class NamespaceMarker { }
}

namespace Syncfusion.Data.Engine
{
    internal static class NamespaceMarker { }
}

namespace Syncfusion.XForms.MultiSelectComboBox
{
    internal static class NamespaceMarker { }
}
