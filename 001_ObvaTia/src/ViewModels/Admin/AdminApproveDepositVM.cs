/*
 * Backs an admin screen that settles one pending deposit request. The constructor stores the
 * navigation and the request, then loads the signed-in client for the profile name and for the
 * email recorded as the updater. Approve and Reject each build an UpdateDepositRequest from the
 * ids of the request's client, investment and deposit, send it through
 * App.RestService.UpdateDeposit and pop the page once it completes. If building or sending the
 * update throws, the message is shown as an alert and the page stays open.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using ObvaTia.Models;
using ObvaTia.Data;

namespace ObvaTia.ViewModels.Admin
{
    public class AdminApproveDepositVM : BaseVM
    {
        INavigation _navigation;
        /// <summary>
        /// Signed-in client, loaded once by the constructor; its Email fills updatedBy in both
        /// updates.
        /// </summary>
        Client _client;
        public DepositRequest DepositRequest { get; set; }
       

        ICommand _approveCommand;
        /// <summary>
        /// Created on first read and reused for every later read.
        /// </summary>
        public ICommand ApproveCommand => _approveCommand ?? (_approveCommand = new Command(ApproveAction));
        ICommand _rejectCommand;
        public ICommand RejectCommand => _rejectCommand ?? (_rejectCommand = new Command(RejectAction));

        public AdminApproveDepositVM(INavigation navigation, DepositRequest depositRequest)
        {
            _navigation = navigation;
            this.DepositRequest = depositRequest;
            // Waits for the client before the constructor returns, so updatedBy is known before
            // either command can run.
            _client = App.RestService.GetClientAsync().Result;
            this.ProfileName = _client.ProfileName;
           
        }

        /// <summary>
        /// Sends status Paid for the deposit. The investment moves to Active only while it is still
        /// Requested: a Requested investment becomes Active, and an investment already Active is
        /// sent back as Active.
        /// </summary>
        private async void ApproveAction()
        {
            try
            {
                UpdateDepositRequest updateDepReq = new UpdateDepositRequest()
                {
                    client_id = DepositRequest.Client._id,
                    investment_id = DepositRequest.Investment._id,
                    deposit_id = DepositRequest.RequestedDeposit._id,
                    status = "Paid",
                    updatedBy = _client.Email,
                    updatedOn = DateTime.Now,
                    investmentStatus = DepositRequest.Investment.Status == "Requested" ? "Active" : DepositRequest.Investment.Status
                };
                await App.RestService.UpdateDeposit(updateDepReq);
                // Runs only after the update has completed; if the update throws, control jumps to
                // the alert and the page is not popped.
                await _navigation.PopAsync();
            }
            catch(Exception err)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", err.Message, "Close");
            }
        }

        /// <summary>
        /// Sends status Rejected for the deposit. A Requested investment is rejected along with it,
        /// and any other investment status is sent back unchanged.
        /// </summary>
        private async void RejectAction()
        {
            try
            {
                UpdateDepositRequest updateDepReq = new UpdateDepositRequest()
                {
                    client_id = DepositRequest.Client._id,
                    investment_id = DepositRequest.Investment._id,
                    deposit_id = DepositRequest.RequestedDeposit._id,
                    status = "Rejected",
                    updatedBy = _client.Email,
                    updatedOn = DateTime.Now,
                    investmentStatus = DepositRequest.Investment.Status == "Requested" ? "Rejected" : DepositRequest.Investment.Status
                };
                await App.RestService.UpdateDeposit(updateDepReq);
                await _navigation.PopAsync();
            }
            catch (Exception err)
            {
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", err.Message, "Close");
            }
        }
    }
}
