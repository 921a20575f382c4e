// Stand-in for org.json.JSONObject (Mono.Android's Org.Json.JSONObject): named values, written out as JSON text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Android.Runtime;

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        readonly Dictionary<string, Java.Lang.Object> _values = new Dictionary<string, Java.Lang.Object>();

        public JSONObject()
        {
        }

        protected JSONObject(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>Sets the value of a name; a null value removes the name.</summary>
        public virtual JSONObject Put(string name, Java.Lang.Object value)
        {
            if (value == null)
            {
                _values.Remove(name);
            }
            else
            {
                _values[name] = value;
            }
            return this;
        }

        public override string ToString()
        {
            return "{" + string.Join(",", _values.Select(v => JsonSerializer.Serialize(v.Key) + ":"
                + (v.Value is JSONObject ? v.Value.ToString() : JsonSerializer.Serialize(v.Value.ToString())))) + "}";
        }
    }
}
