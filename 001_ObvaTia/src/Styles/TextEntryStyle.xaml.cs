/*
 * Resource dictionary for text entries; the constructor populates it through InitializeComponent
 * before use.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Styles
{
    public partial class TextEntryStyle : ResourceDictionary
    {
        public TextEntryStyle()
        {
            InitializeComponent();
        }
    }
}
