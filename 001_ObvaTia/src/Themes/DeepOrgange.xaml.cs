/*
 * Theme resource dictionary, populated when its constructor calls InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Themes
{
    public partial class DeepOrgange : ResourceDictionary
    {
        public DeepOrgange()
        {
            InitializeComponent();
        }
    }
}
