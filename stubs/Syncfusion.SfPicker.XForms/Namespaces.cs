// Stand-in for the Syncfusion.SfPicker.XForms assembly: the app imports these namespaces (and names
// Syncfusion.XForms.Pickers in one XAML xmlns) but uses none of their types, so each holds only a placeholder.
namespace Syncfusion.SfPicker.XForms
{
    internal class Placeholder
    {
    }
}

namespace Syncfusion.XForms.Pickers
{
    internal class Placeholder
    {
    }
}

namespace Syncfusion.XForms.Picker
{
    internal class Placeholder
    {
    }
}
