/*
 * Resource dictionary for date pickers; the constructor populates its entries through
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Styles
{
    public partial class DatePickerStyle : ResourceDictionary
    {
        public DatePickerStyle()
        {
            InitializeComponent();
        }
    }
}
