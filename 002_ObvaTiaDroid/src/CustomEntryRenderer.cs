/*
 * Gives CustomEntry a flat look on Android. The ExportRenderer attribute maps it here, and once
 * the native text field exists its default background, including the underline, is replaced by a
 * transparent drawable with 4-pixel padding.
 */
using Xamarin.Forms;
using Android.Graphics.Drawables;
using ObvaTia.CustomRenderer;
using Android.Content;
using Xamarin.Forms.Platform.Android;
using ObvaTia.Droid;

[assembly: ExportRenderer(typeof(CustomEntry), typeof(CustomEntryRenderer))]

namespace ObvaTia.Droid
{
    internal class CustomEntryRenderer : EntryRenderer
    {
        public CustomEntryRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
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
