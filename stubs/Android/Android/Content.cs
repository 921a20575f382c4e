// Stand-in for android.content (Context, Intent) and android.content.pm (PackageManager and the manifest enums).
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        static readonly PackageManager _packageManager = new PackageManager();

        public virtual PackageManager PackageManager => _packageManager;

        public virtual void StartActivity(Intent intent)
        {
            Activity.Start(intent, this as Activity, -1);
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionView = "android.intent.action.VIEW";

        readonly Dictionary<string, string> _extras = new Dictionary<string, string>();

        internal Intent()
        {
        }

        /// <summary>
        /// The context is not used, so the intent names only the class, whereas an Android intent
        /// built this way also takes its component's package from the context.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }

        public Android.Net.Uri Data { get; private set; }

        public string Package { get; private set; }

        /// <summary>The activity class the intent names, if any.</summary>
        internal Type Component { get; }

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name)
        {
            return _extras.TryGetValue(name, out var value) ? value : null;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetPackage(string packageName)
        {
            Package = packageName;
            return this;
        }

        public override string ToString()
        {
            return "Intent { act=" + Action + " dat=" + Data + " pkg=" + Package + " cmp=" + Component?.Name + " }";
        }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }
}

namespace Android.Content.PM
{
    /// <summary>Knows the packages installed on the phone (StandIn.Apps).</summary>
    public class PackageManager
    {
        internal PackageManager()
        {
        }

        /// <summary>
        /// The flags are ignored and only PackageName is filled in, while Android fills in the
        /// parts the flags ask for, such as the activities.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (!StandIn.Apps.IsInstalled(packageName))
            {
                throw new NameNotFoundException(packageName);
            }
            return new PackageInfo { PackageName = packageName };
        }

        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string message) : base(message)
            {
            }
        }
    }

    public class PackageInfo
    {
        public string PackageName { get; set; }
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400,
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }
}
