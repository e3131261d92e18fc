// Stand-in for Plugin.Permissions' Abstractions: the Permission names the app shows in its
// "permission denied" dialogs. Declaring this namespace also makes `using Plugin.Permissions;` valid.
namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Camera,
        Location
    }
}
