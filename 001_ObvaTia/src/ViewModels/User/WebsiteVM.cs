/*
 * Backs the website page; the constructor stores the navigation and loads the signed-in client for
 * the profile name.
 */
using System.Windows.Input;
using Xamarin.Forms;
using ObvaTia.Models;

namespace ObvaTia.ViewModels.User
{
    public class WebsiteVM : BaseVM
    {
        readonly INavigation _navigation;
        /// <summary>
        /// The constructor leaves this unset, so it must be assigned before CallCommand runs,
        /// because the command reads its Phone.
        /// </summary>
        public Company Company { get; set; }

        ICommand _callCommand;
        public ICommand CallCommand => _callCommand ?? (_callCommand = new Command(() =>
        {
            DependencyService.Get<ICallService>().CallPhone(Company.Phone);
        }));

        public WebsiteVM(INavigation navigation)
        {
            _navigation = navigation;
           
            var client = App.RestService.GetClientAsync().Result;
            this.ProfileName = client.ProfileName;
        }
    }

}
