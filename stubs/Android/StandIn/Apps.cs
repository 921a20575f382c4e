// Stand-in for the other apps on the phone: a dialer, and a GPay app that only a test's own call installs.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;

namespace StandIn
{
    /// <summary>The apps installed besides ObvaTia; an implicit intent goes to the one that handles its action (and package).</summary>
    public static class Apps
    {
        static readonly List<(string Package, string Handles, Action<Intent, Activity, int> Open)> _installed =
            new List<(string, string, Action<Intent, Activity, int>)> { ("com.android.dialer", Intent.ActionDial, Dial) };

        /// <summary>The numbers the dialer was given, in order.</summary>
        public static List<string> DialledNumbers { get; } = new List<string>();

        internal static bool IsInstalled(string package)
        {
            lock (_installed)
            {
                return _installed.Any(a => a.Package == package);
            }
        }

        internal static Action<Intent, Activity, int> Resolve(Intent intent)
        {
            lock (_installed)
            {
                return _installed.FirstOrDefault(a => a.Handles == intent.Action && (intent.Package == null || intent.Package == a.Package)).Open;
            }
        }

        internal static void Install(string package, string handles, Action<Intent, Activity, int> open)
        {
            lock (_installed)
            {
                _installed.RemoveAll(a => a.Package == package);
                _installed.Add((package, handles, open));
            }
        }

        internal static void Uninstall(string package)
        {
            lock (_installed)
            {
                _installed.RemoveAll(a => a.Package == package);
            }
        }

        static void Dial(Intent intent, Activity caller, int requestCode)
        {
            var number = intent.Data?.SchemeSpecificPart;
            lock (DialledNumbers)
            {
                DialledNumbers.Add(number);
            }
            Phone.AddEvent("dialled " + number);
        }
    }

    /// <summary>Test only: a stand-in GPay app. The phone has none until a test calls Install.</summary>
    public static class GPayApp
    {
        public const string PackageName = "com.google.android.apps.nbu.paisa.user";

        /// <summary>The payment requests (upi: URIs) it was given, in order.</summary>
        public static List<string> Requests { get; } = new List<string>();

        /// <summary>Installs GPay; it answers each payment request with RESULT_OK and this "Status" extra.</summary>
        public static void Install(string status)
        {
            Apps.Install(PackageName, Intent.ActionView, (intent, caller, requestCode) =>
            {
                lock (Requests)
                {
                    Requests.Add(intent.Data?.ToString());
                }
                if (caller != null && requestCode >= 0)
                {
                    caller.DeliverResult(requestCode, Result.Ok, new Intent().PutExtra("Status", status));
                }
            });
        }

        public static void Uninstall()
        {
            Apps.Uninstall(PackageName);
        }
    }
}
