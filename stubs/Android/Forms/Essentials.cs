// Stand-in for Xamarin.Essentials' Android Platform: its calls are only recorded.
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        public static List<string> Calls { get; } = new List<string>();

        public static void Init(Activity activity, Bundle bundle) => Calls.Add("Init " + activity.GetType().Name);

        /// <summary>
        /// The permissions and results are dropped, whereas Xamarin.Essentials passes them on to
        /// complete a pending permission request.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) => Calls.Add("OnRequestPermissionsResult " + requestCode);
    }
}
