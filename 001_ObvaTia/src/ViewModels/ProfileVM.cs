/*
 * Backs a read-only profile screen with the current client's details. The constructor fetches the
 * client synchronously, copies each field onto a bindable property, formats the nominee
 * relationship, and copies the client's documents into a new collection. EditProfileCommand pushes
 * the EditProfile page. Any load failure is shown as an alert instead of propagating.
 */
using ObvaTia.Models;
using ObvaTia.Views.User;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace ObvaTia.ViewModels
{
    public class ProfileVM : BaseVM
    {
        #region Fields

        private readonly INavigation _navigation;
        private string _name;
        private string _address;
        private string _email;
        private string _phone;
        private string _gender;
        private string _nomineeName;
        private string _nomineeRelationship;
        private string _nomineeAadharCard;
        private DateTime _dob;
        private ICommand _editProfileCommand;

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
            set { SetPropertyValue(ref _name, value); }
        }

        public string Address
        {
            get { return _address; }
            set { SetPropertyValue(ref _address, value); }
        }

        public string Email
        {
            get { return _email; }
            set { SetPropertyValue(ref _email, value); }
        }

        public string Phone
        {
            get { return _phone; }
            set { SetPropertyValue(ref _phone, value); }
        }

        public string Gender
        {
            get { return _gender; }
            set { SetPropertyValue(ref _gender, value); }
        }

        public string NomineeName
        {
            get { return _nomineeName; }
            set { SetPropertyValue(ref _nomineeName, value); }
        }

        public string NomineeRelationship
        {
            get { return _nomineeRelationship; }
            set { SetPropertyValue(ref _nomineeRelationship, value); }
        }

        public string NomineeAadharCard
        {
            get { return _nomineeAadharCard; }
            set { SetPropertyValue(ref _nomineeAadharCard, value); }
        }

        public DateTime DOB
        {
            get { return _dob; }
            set { SetPropertyValue(ref _dob, value); }
        }

        public ICommand EditProfileCommand
        {
            // Cached on first access; it is a Command<object>, so a binding may supply a command
            // parameter.
            get { return _editProfileCommand ?? (_editProfileCommand = new Command<object>((EditProfileAction))); }
        }

        public ObservableCollection<Document> Documents { get; set; }
        #endregion

        #region Constructor

        public ProfileVM(INavigation navigation)
        {
            try
            {
                _navigation = navigation;
                // .Result blocks until the client arrives. A failure here skips every assignment
                // below, leaving the properties at their defaults.
                var client = App.RestService.GetClientAsync().Result;
                ProfileName = client.ProfileName;
                Name = client.Name;
                Address = client.Address;
                Email = client.Email;
                Phone = client.Phone;
                DOB = client.DOB;
                Gender = client.Gender;
                NomineeName = client.NomineeName;
                // A blank relationship becomes an empty string, and any other value is wrapped in
                // parentheses: Mother becomes (Mother).
                NomineeRelationship = string.IsNullOrWhiteSpace(client.NomineeRelationship) ? "" : "(" + client.NomineeRelationship + ")";
                NomineeAadharCard = client.NomineeAadharCard;
                // A null Documents list on the client throws inside GetDocuments; the catch below
                // handles it, and Documents stays null.
                Documents = GetDocuments(client);
            }
            catch (Exception ex)
            {
                Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }

        /// <summary>
        /// Builds fresh Document objects carrying the same six values, so the collection bound to
        /// the view holds new instances rather than the client's own.
        /// </summary>
        private ObservableCollection<Document> GetDocuments(Client customer)
        {
            var documents = new ObservableCollection<Document>();
            foreach (var item in customer.Documents)
            {
                documents.Add(new Document()
                {
                    _id = item._id,
                    Format = item.Format,
                    Number = item.Number,
                    Path = item.Path,
                    Type = item.Type,
                    Uploaded = item.Uploaded
                });
            }
            return documents;
        }

        /// <summary>
        /// Pushes a new EditProfile page each time, without passing it any data.
        /// </summary>
        private async void EditProfileAction(object param)
        {
            await _navigation.PushAsync(new EditProfile());
        }
        #endregion
    }
}
