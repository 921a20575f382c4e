// Stand-in for android.app.Activity and the Android activity manager: starts activities, delivers their results.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using StandIn;

namespace Android.App
{
    /// <summary>
    /// Hooks for the device (the launcher) and tests: LaunchMain(assembly) / Launch(type) start an activity as the
    /// launcher does (create it, set its Intent, call OnCreate(null)), to be called on the UI thread
    /// (StandIn.MainLooper.Post); Started lists the activities started so far, in order; Current is the newest one
    /// not finished.
    /// </summary>
    public class Activity : Context
    {
        static readonly List<Activity> _started = new List<Activity>();
        Activity _caller;
        int _requestCode = -1;

        public static IReadOnlyList<Activity> Started
        {
            get
            {
                lock (_started)
                {
                    return _started.ToList();
                }
            }
        }

        public static Activity Current => Started.LastOrDefault(a => !a.IsFinishing);

        public virtual Android.Content.Intent Intent { get; set; }

        public bool IsFinishing { get; private set; }

        /// <summary>Starts the app's [Activity(MainLauncher = true)] activity.</summary>
        public static Activity LaunchMain(Assembly app)
        {
            return Launch(app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true));
        }

        public static Activity Launch(Type activityType)
        {
            return Create(activityType, new Android.Content.Intent(null, activityType), null, -1);
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Android.Content.Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        public virtual void StartActivityForResult(Android.Content.Intent intent, int requestCode)
        {
            Start(intent, this, requestCode);
        }

        /// <summary>Marks the activity finished; one started for a result gives its caller RESULT_CANCELED.</summary>
        public virtual void Finish()
        {
            IsFinishing = true;
            Phone.AddEvent("activity finished " + GetType().Name);
            if (_caller != null && _requestCode >= 0)
            {
                MainLooper.Post(() => _caller.OnActivityResult(_requestCode, Result.Canceled, null));
            }
        }

        internal void DeliverResult(int requestCode, Result resultCode, Android.Content.Intent data)
        {
            OnActivityResult(requestCode, resultCode, data);
        }

        /// <summary>An intent naming an activity class starts that activity; any other goes to an installed app
        /// that handles it, else ActivityNotFoundException. Either starts after the caller's current work.</summary>
        internal static void Start(Android.Content.Intent intent, Activity caller, int requestCode)
        {
            if (intent.Component != null)
            {
                MainLooper.Post(() => Create(intent.Component, intent, caller, requestCode));
                return;
            }
            var app = Apps.Resolve(intent) ?? throw new ActivityNotFoundException("No Activity found to handle " + intent);
            MainLooper.Post(() => app(intent, caller, requestCode));
        }

        static Activity Create(Type type, Android.Content.Intent intent, Activity caller, int requestCode)
        {
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity._caller = caller;
            activity._requestCode = requestCode;
            lock (_started)
            {
                _started.Add(activity);
            }
            Phone.AddEvent("activity started " + type.Name);
            activity.OnCreate(null);
            return activity;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }

        public bool MainLauncher { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }

        public ScreenOrientation ScreenOrientation { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1,
    }

    public class Fragment : Java.Lang.Object
    {
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
