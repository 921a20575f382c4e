/*
 * Backs the support page for a given company. CallCommand dials Company.Phone through the platform
 * ICallService obtained from DependencyService, and BrowseCommand pushes the Website page onto the
 * navigation stack. The constructor loads the signed-in client only for the profile name.
 */
using System.Windows.Input;
using Xamarin.Forms;
using ObvaTia.Models;
using ObvaTia.Views.User;

namespace ObvaTia.ViewModels.User
{
    public class SupportVM : BaseVM
    {
        readonly INavigation _navigation;
        public Company Company { get; set; }

        ICommand _callCommand;
        public ICommand CallCommand => _callCommand ?? (_callCommand = new Command(() =>
        {
            // Resolved on each call; the number comes from the Company passed to the constructor.
            DependencyService.Get<ICallService>().CallPhone(Company.Phone);
        }));

        ICommand _browseCommand;
        public ICommand BrowseCommand => _browseCommand ?? (_browseCommand = new Command(async () =>
        {
            await _navigation.PushAsync(new Website());
        }));

        public SupportVM(INavigation navigation, Company company)
        {
            _navigation = navigation;
            this.Company = company;
            var client = App.RestService.GetClientAsync().Result;
            this.ProfileName = client.ProfileName;
        }
    }
    
}
