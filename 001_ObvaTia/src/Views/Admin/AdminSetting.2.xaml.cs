using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ObvaTia.Views.Admin
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdminSetting : ContentPage
    {
        public AdminSetting()
        {
            // Builds the layout from the compiled markup; named controls stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
