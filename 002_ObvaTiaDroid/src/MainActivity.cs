/*
 * Hosts the Xamarin.Forms app and relays platform callbacks back into it. OnCreate initializes
 * Xamarin.Essentials and Forms, then loads App. The Razorpay listener methods find the
 * PaymentOptionVM bound to the top page of the current tab and pass it either an error message or
 * a payment id. Permission results go to both permission libraries, and activity results with an
 * Ok code show their status extra.
 */
using System;

using Plugin.Permissions;
using Plugin.Permissions.Abstractions;

using Android.App;

using Android.Runtime;
using Android.OS;
using Android;
using Android.Content.PM;

using Android.Content;

using Com.Razorpay;
using Newtonsoft.Json;
using ObvaTia.Models;
using ObvaTia.ViewModels;

namespace ObvaTia.Droid
{
    [Activity(Label = "ObvaTia", Icon = "@mipmap/icon", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity, IPaymentResultWithDataListener
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The tab bar and toolbar layouts are set before base.OnCreate so the Forms activity
            // can use them when it builds its views.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);           

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            LoadApplication(new App(this));
        }

        /// <summary>
        /// Returns the Description when the body parses as a PaymentError. Any other text comes
        /// back unchanged. So does a body that deserializes to null, because reading Description
        /// then throws and the catch returns the original string.
        /// </summary>
        private string GetErrorMessage(string err)
        {
            try
            {
                var error = JsonConvert.DeserializeObject<PaymentError>(err);
                return error.Description;
            }
            catch (System.Exception ex)
            {
                return err;
            }
        }

        public async void OnPaymentError(int code, string response, PaymentData paymentData)
        {
            try
            {
                // Expects the main page to be a TabbedPage whose current tab is a NavigationPage.
                // If either cast gives null, a later line throws and the catch shows the gateway
                // alert. If the top page is bound to anything other than PaymentOptionVM, nothing
                // happens.
                var tabbedPage = Xamarin.Forms.Application.Current.MainPage as Xamarin.Forms.TabbedPage;
                var navPage = tabbedPage.CurrentPage as Xamarin.Forms.NavigationPage;
                var payOptionVM = navPage.CurrentPage.BindingContext as PaymentOptionVM;
                if (payOptionVM != null)
                {
                    // HandlePayment gets an error message and a null payment id here, and the
                    // reverse in OnPaymentSuccess.
                    await payOptionVM.HandlePayment(GetErrorMessage(response), null);
                }
            }
            catch (System.Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", "Payment Gateway is down. Please try after sometime.", "OK");
            } 
        }

        public async void OnPaymentSuccess(string paymentId, PaymentData paymentData)
        {
            try
            {
                var tabbedPage = Xamarin.Forms.Application.Current.MainPage as Xamarin.Forms.TabbedPage;
                var navPage = tabbedPage.CurrentPage as Xamarin.Forms.NavigationPage;
                var payOptionVM = navPage.CurrentPage.BindingContext as PaymentOptionVM;
                if (payOptionVM != null)
                {
                    await payOptionVM.HandlePayment(null, paymentId);
                }
            }
            catch(System.Exception ex)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", "Payment Gateway is down. Please try after sometime.", "OK");
            }           
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Xamarin.Essentials and the Permissions plugin each track their own requests, so both
            // are given the result.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected async override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Compares the enum's name, so this branch runs only for Result.Ok.
            if (resultCode.ToString() == "Ok")
            {
                var status = data.GetStringExtra("status");
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Success", status , "Close");
            }
        }
    }
}
