/*
 * Resource dictionary for pickers, filled by InitializeComponent during construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Styles
{
    public partial class PickerStyle : ResourceDictionary
    {
        public PickerStyle()
        {
            InitializeComponent();
        }
    }
}
