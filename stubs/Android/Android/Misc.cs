// Stand-in for android.os.Bundle, android.net.Uri, android.graphics colors and drawables, and the views renderers
// touch; plus placeholders for support-library namespaces the app imports but uses nothing from.
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.OS
{
    /// <summary>
    /// This stub has no members, unlike Android's Bundle, which stores values by key.
    /// </summary>
    public sealed class Bundle : Java.Lang.Object
    {
    }
}

namespace Android.Net
{
    /// <summary>A URI kept as its text.</summary>
    public class Uri : Java.Lang.Object
    {
        readonly string _text;

        Uri(string text)
        {
            _text = text;
        }

        public string SchemeSpecificPart => System.Uri.UnescapeDataString(_text.Substring(_text.IndexOf(':') + 1));

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return _text;
        }

        public sealed class Builder : Java.Lang.Object
        {
            readonly List<string> _query = new List<string>();
            string _scheme;
            string _authority;

            public Builder Scheme(string scheme)
            {
                _scheme = scheme;
                return this;
            }

            public Builder Authority(string authority)
            {
                _authority = authority;
                return this;
            }

            public Builder AppendQueryParameter(string key, string value)
            {
                _query.Add(System.Uri.EscapeDataString(key) + "=" + System.Uri.EscapeDataString(value ?? ""));
                return this;
            }

            public Uri Build()
            {
                // The colon is written even when no scheme was set, whereas Android's builder then
                // leaves out both the scheme and its colon.
                return new Uri(_scheme + ":" + (_authority == null ? "" : "//" + _authority) + (_query.Count == 0 ? "" : "?" + string.Join("&", _query)));
            }
        }
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        readonly int _argb;

        public Color(int argb)
        {
            _argb = argb;
        }

        public static Color Transparent => new Color(0);

        public int ToArgb() => _argb;
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }

    public class ColorDrawable : Drawable
    {
        public ColorDrawable(Color color)
        {
            Color = color;
        }

        public Color Color { get; }
    }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
        }

        public virtual Drawable Background { get; set; }

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }
    }
}

namespace Android.Widget
{
    public class EditText : Android.Views.View
    {
        public EditText(Context context) : base(context)
        {
        }
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : global::Android.App.Activity
    {
    }
}

namespace Android.Provider
{
    public static class Settings
    {
    }
}
