/*
 * Subclasses the Xamarin.Forms Entry without adding any members or behaviour.
 */
using Xamarin.Forms;

namespace ObvaTia.CustomRenderer
{
    public class CustomEntry: Entry
    {
    }
}
