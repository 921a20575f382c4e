/*
 * Opens the phone dialer with the number filled in. ActionDial leaves placing the call to the
 * user, so no call permission is needed. Shared code reaches it through the DependencyService
 * registration.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Net;
using Android.Runtime;

using Xamarin.Forms;

[assembly: Dependency(typeof(ObvaTia.Droid.CallService))]

namespace ObvaTia.Droid
{
    public class CallService : ICallService
    {
        public void CallPhone(string phone)
        {
            var context = Forms.Context;

            var uri = Android.Net.Uri.Parse("tel:" + phone);
            var intent = new Intent(Intent.ActionDial, uri);
            context.StartActivity(intent);
        }
    }
}
