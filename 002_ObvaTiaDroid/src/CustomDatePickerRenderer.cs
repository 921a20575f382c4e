/*
 * Gives CustomDatePicker a flat look on Android. The ExportRenderer attribute maps it to this
 * renderer, which waits until the native control exists, then swaps its default background for a
 * transparent one and sets 4-pixel padding on every side.
 */
using Xamarin.Forms;
using Android.Graphics.Drawables;
using ObvaTia;
using Android.Content;
using Xamarin.Forms.Platform.Android;
using ObvaTia.Droid;
using ObvaTia.CustomRenderer;

[assembly: ExportRenderer(typeof(CustomDatePicker), typeof(CustomDatePickerRenderer))]

namespace ObvaTia.Droid
{
    class CustomDatePickerRenderer:DatePickerRenderer
    {
        public CustomDatePickerRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                Control.Background = new ColorDrawable(Android.Graphics.Color.Transparent);
                Control.SetPadding(4,4,4,4);
            }
        }
    }
}
