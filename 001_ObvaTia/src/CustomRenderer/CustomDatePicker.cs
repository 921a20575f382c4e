/*
 * Subclasses the Xamarin.Forms DatePicker without adding any members or behaviour.
 */
using Xamarin.Forms;

namespace ObvaTia.CustomRenderer
{
    public class CustomDatePicker : DatePicker
    {
    }
}
