/*
 * Resource dictionary for buttons; its constructor fills it by calling InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Styles
{
    public partial class ButtonStyle : ResourceDictionary
    {
        public ButtonStyle()
        {
            InitializeComponent();
        }
    }
}
