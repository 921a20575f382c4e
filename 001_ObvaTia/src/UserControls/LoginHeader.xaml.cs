/*
 * Login header laid out as a StackLayout; its constructor builds the content through
 * InitializeComponent.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.UserControls
{
    public partial class LoginHeader : StackLayout
    {
        public LoginHeader()
        {
            InitializeComponent();
        }
    }
}
