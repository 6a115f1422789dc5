// Stand-in for SignaturePad.Forms: AboutPage and DashboardView import the namespace and use nothing from it.
namespace SignaturePad.Forms
{
    internal static class Unused
    {
    }
}
