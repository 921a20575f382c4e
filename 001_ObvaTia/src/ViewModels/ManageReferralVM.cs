/*
 * Backs the referral screen. The constructor loads the client and shows their client code and any
 * recorded referrer, allowing a referrer to be entered only when none is recorded. It also builds
 * one row for each of the client's referrals. UpdateReferralCommand sends the entered code,
 * reloads the client, confirms and pops the page. ShareCommand shares an invitation that quotes
 * the company's yearly rate and this client's code.
 */
using ObvaTia.Models;
using Plugin.Share;
using Plugin.Share.Abstractions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    public class ManageReferralVM : BaseVM
    {
        private readonly INavigation _navigation;

        private readonly Company _company;

        private Client _client;

        public ObservableCollection<ReferralItem> Referrals { get; set; }

        private bool _enableReferredBy;

        public bool EnableReferredBy
        {
            get { return _enableReferredBy; }
            set { SetPropertyValue<bool>(ref _enableReferredBy, value, nameof(EnableReferredBy)); }
        }

        private int? _referredBy;

        public int? ReferredBy
        {
            get { return _referredBy; }
            set { SetPropertyValue<int?>(ref _referredBy, value, nameof(ReferredBy)); }
        }

        private int _clientCode;

        public int ClientCode
        {
            get { return _clientCode; }
            set { SetPropertyValue<int>(ref _clientCode, value, nameof(ClientCode)); }
        }

        private ICommand _updateReferralCommand;

        public ICommand UpdateReferralCommand
        {
            get
            {
                return _updateReferralCommand ?? (_updateReferralCommand = new Command(async () => 
                {
                    try
                    {
                        // Null, zero and negative codes are rejected before any request is made.
                        if(ReferredBy==null || ReferredBy <= 0)
                        {
                            throw new Exception("Invalid Referral Code entered");
                        }

                        await App.RestService.UpdateReferredBy(ReferredBy.Value, _client.Email);

                        // The client is reloaded so _client holds the referrer the server now has.
                        _client = await App.RestService.GetClientAsync();

                        await Application.Current.MainPage.DisplayAlert("Success", 
                            "Your referral is successfully updated.", "Close");

                        await _navigation.PopAsync();
                    }
                    catch(Exception ex)
                    {
                        await Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
                        // Any failure, including a failed request, re-enables the entry so the
                        // user can correct the code and retry.
                        EnableReferredBy = true;
                    }
                }));
            }
        }

        private ICommand _shareCommand;

        public ICommand ShareCommand
        {
            get
            {
                return _shareCommand ?? (_shareCommand = new Command(() => 
                {
                    // In the message text, {0} takes the company's yearly interest rate and {1}
                    // takes this client's ClientCode.
                    CrossShare.Current.Share(new ShareMessage
                    {
                        Title = "ObvaTia",
                        Text = string.Format("Hi there! " +
                            "I’d like to introduce you to ObvaTia - " +
                            "an Investment LLP who is giving {0}% fixed profit percentage return per annum. " +
                            "If you are interested, register for a new account and start investing. " +
                            "It's completely safe and secure. " +
                            "App can be installed using below link or from Play store. " +
                            "Once registered update my code in Referral section. My Client Code is: {1}", 
                            _company.YearlyInterestRate, ClientCode),
                        Url = "http://obvatia.example/app.apk"
                    });
                }));
            }
        }

        public ManageReferralVM(INavigation navigation, 
            IEnumerable<Client> clients, 
            Company company)
        {
             _navigation = navigation;
            _company = company;

            _client = App.RestService.GetClientAsync().Result;

            ProfileName = _client.ProfileName;
            ClientCode = _client.ClientCode;

            // A stored referrer of 0 means none and becomes null. Example: 0 gives null and an
            // editable field, while 1234 is shown and the field is locked.
            ReferredBy = _client.ReferredBy!=0? (int?)_client.ReferredBy : null;

            // Since 0 has already become null, the `<= 0` test can only catch negative codes.
            EnableReferredBy=ReferredBy==null || ReferredBy<=0?true:false;

            // The first Select works out eligibility and status for each referral, treating a
            // missing withdrawal as amount 0 and status "". The second builds the rows. A
            // withdrawal of 200 with status "Created" gives Benefit 200 and ShowWithdrawal true. A
            // missing withdrawal gives Benefit 0, no button and a null Status, because that field
            // uses `?.` rather than the "" fallback. client_id and email_id are the current
            // client's on every row.
            Referrals = new ObservableCollection<ReferralItem>(_client.Referrals
                .Select(o => new
                {
                    Referral = o,
                    IsEligible = (o.Withdrawal == null ? decimal.Zero : o.Withdrawal.Amount) > decimal.Zero ? true : false,
                    Status = o.Withdrawal == null ? "" : o.Withdrawal.Status
                })
                .Select(o => new ReferralItem
                {
                    client_id = _client._id,
                    email_id = _client.Email,
                    referral_id = o.Referral._id,
                    ClientCode = o.Referral.ClientCode,
                    Name = o.Referral.Name,
                    Benefit = o.Referral.Withdrawal == null ? decimal.Zero : o.Referral.Withdrawal.Amount,
                    ShowWithdrawal = o.IsEligible && o.Status == "Created",
                    Status = o.Referral.Withdrawal?.Status
                }));
        }        
    }

    /// <summary>
    /// One display row of a referral, tagged with the referring client's id and email.
    /// </summary>
    public class ReferralItem
    {
        public string client_id { get; set; }
        public string email_id { get; set; }
        public string referral_id { get; set; }
        public string ClientCode { get; set; }
        public string Name { get; set; }
        public decimal Benefit { get; set; }
        public bool ShowWithdrawal { get; set; }
        public string Status { get; set; }
    }
}
