/*
 * Sets up the app's shared state and first screen. Each constructor creates a new static
 * RestService, which the pages reach through App.RestService, and shows Login inside a
 * NavigationPage. The Android constructor also stores the activity and turns on the experimental
 * RadioButton flag.
 */
using ObvaTia.Data;
using Xamarin.Forms;

namespace ObvaTia
{
    public partial class App : Application
    {
        public static RestService RestService { get; private set; }
        public static Android.App.Activity AppActivity { get; set; }

        public App()
        {
            InitializeComponent();
            // Each construction of App replaces this shared instance, so every page uses the one
            // from the latest App.
            RestService = new RestService();
            MainPage = new NavigationPage(new Views.Login());
        }

        public App(Android.App.Activity activity)
        {
            InitializeComponent();
            Device.SetFlags(new[] { "RadioButton_Experimental" });
            AppActivity = activity;
            RestService = new RestService();
            MainPage = new NavigationPage(new Views.Login());
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
