// Stand-in for Xamarin.Forms.Platform.Android's FormsAppCompatActivity: shows the app's pages, alerts and renderers headlessly.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.Support.V7.App.AppCompatActivity
    {
        bool _created;

        /// <summary>
        /// This value and ToolbarResource are stored but never read here, unlike Xamarin.Forms,
        /// which inflates these layouts for the tabs and the toolbar.
        /// </summary>
        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StandIn.MainLooper.Restart();
            _created = true;
        }

        protected void LoadApplication(Application application)
        {
            if (!_created)
            {
                throw new InvalidOperationException("Activity not created");
            }
            Application.SetCurrentApplication(application);
            StandIn.FormsScreen.Show(this, application);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        public override void OnBackPressed()
        {
            if (Application.Current?.MainPage?.SendBackButtonPressed() == true)
            {
                return;
            }
            base.OnBackPressed();
        }
    }
}
