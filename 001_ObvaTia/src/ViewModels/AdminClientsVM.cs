/*
 * Shows the admin a list of clients passed in by the caller, sorted by ClientCode, and fetches the
 * signed-in client only to show its profile name.
 */
using ObvaTia.Models;
using ObvaTia.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    public class AdminClientsVM : BaseVM
    {
        Client client;

        public ObservableCollection<Client> Clients { get; set; }

        private decimal _fixedDepositCount;
        public decimal FixedDepositCount
        {
            get => _fixedDepositCount;
            set => SetPropertyValue(ref _fixedDepositCount, value);
        }

        private readonly INavigation _navigation;

        public AdminClientsVM(INavigation navigation,IEnumerable<Client> clients)
        {
            try
            {
                _navigation = navigation;
                client = App.RestService.GetClientAsync().Result;
                ProfileName = client.ProfileName;

                Clients = new ObservableCollection<Client>(clients.OrderBy(o => o.ClientCode));
            }
            catch (Exception ex)
            {
                // The alert is not awaited. After a failure, Clients may be left unset while the
                // constructor still returns normally.
                Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }
    }
}
