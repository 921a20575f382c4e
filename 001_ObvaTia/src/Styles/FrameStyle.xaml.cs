/*
 * Resource dictionary for frames, populated when the constructor calls InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Styles
{
    public partial class FrameStyle : ResourceDictionary
    {
        public FrameStyle()
        {
            InitializeComponent();
        }
    }
}
