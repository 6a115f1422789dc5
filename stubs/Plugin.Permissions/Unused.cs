// Stand-in for Plugin.Permissions: the app imports Plugin.Permissions and Plugin.Permissions.Abstractions and uses nothing from them.
namespace Plugin.Permissions.Abstractions
{
    internal static class Unused
    {
    }
}
