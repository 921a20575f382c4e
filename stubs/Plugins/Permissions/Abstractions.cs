// Stand-in for Plugin.Permissions.Abstractions: the permissions interface and the status it answers.
using System.Threading.Tasks;

namespace Plugin.Permissions.Abstractions
{
    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new();
        Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new();
    }

    public enum PermissionStatus
    {
        Denied,
        Granted
    }
}
