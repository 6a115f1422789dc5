// Stand-in for Plugin.Media: the app imports Plugin.Media and Plugin.Media.Abstractions and uses nothing from them.
namespace Plugin.Media.Abstractions
{
    internal static class Unused
    {
    }
}
