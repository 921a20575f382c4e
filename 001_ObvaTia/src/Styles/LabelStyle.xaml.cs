/*
 * Resource dictionary for labels; construction runs InitializeComponent to load entries.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Styles
{
    public partial class LabelStyle : ResourceDictionary
    {
        public LabelStyle()
        {
            InitializeComponent();
        }
    }
}
