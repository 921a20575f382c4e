/*
 * White and black theme resource dictionary, populated by InitializeComponent during construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Themes
{
    public partial class WhiteBlackTheme : ResourceDictionary
    {
        public WhiteBlackTheme()
        {
            InitializeComponent();
        }
    }
}
