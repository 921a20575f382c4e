/*
 * Stores the navigation and shows the profile name of the client passed in, without fetching a
 * client itself.
 */
using Xamarin.Forms;
using ObvaTia.Models;
using ObvaTia.Data;
using System.Net.Http;

namespace ObvaTia.ViewModels.User
{
    public class UploadDocVM : BaseVM
    {

        readonly INavigation _navigation;

        public UploadDocVM(INavigation navigation, Client client)
        {
            _navigation = navigation;
            this.ProfileName = client.ProfileName;
        }
       
    }
}
