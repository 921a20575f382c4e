/*
 * Lets the user view, replace and upload the image and details of one client document. The
 * constructor fetches the client, shows only the input stack that matches the document's type, and
 * previews any image already stored. The gallery and camera buttons store their result in
 * _mediaFile, which the preview, validation and both upload paths share. Upload copies the entered
 * fields into the document or the client's bank account, then sends them through App.RestService
 * and pops the page. DirectUpload sends the picked image straight to the "images" blob container
 * instead.
 */
namespace ObvaTia.Views.User
{
    using System;
    using System.IO;
    using System.Net.Http;
    using System.Threading.Tasks;
    using ObvaTia.Models;
    using Microsoft.WindowsAzure.Storage;
    using Microsoft.WindowsAzure.Storage.Blob;
    using Plugin.Media;
    using Plugin.Media.Abstractions;
    using Plugin.Permissions;
    using Plugin.Permissions.Abstractions;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class UploadDoc : ContentPage
    {
        /// <summary>
        /// The photo from the most recent pick or camera shot. Each button overwrites it, so a
        /// cancelled or failed attempt sets it back to null and clears any earlier choice.
        /// </summary>
        private MediaFile _mediaFile;

        /// <summary>
        /// The document being edited. ValidateFormData writes the entered PAN or Aadhar number into
        /// it before it is sent.
        /// </summary>
        private Document _document;

        /// <summary>
        /// Fetched once in the constructor. Its BankAccount fills the bank fields and receives
        /// their edited values.
        /// </summary>
        private Client _client;

        public UploadDoc(Document document)
        {
            this._document = document;
            // Result blocks until the client arrives. This must happen before
            // SetControlVisibility, whose Bank Account case reads _client.BankAccount.
            this._client = App.RestService.GetClientAsync().Result;
            this.InitializeComponent();
            this.SetControlVisibility(document);
            this.DisplayDoc(document);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // A new view model is built on every appearance, always with the client fetched in the
            // constructor.
            this.BindingContext = new ObvaTia.ViewModels.User.UploadDocVM(Navigation, this._client);
            await Task.CompletedTask;
        }

        /// <summary>
        /// Resets every optional stack and the busy indicators to hidden, then shows only the stack
        /// for document.Type. The switch compares exact strings, so any other type, such as "PAN
        /// card", leaves all four stacks hidden.
        /// </summary>
        private void SetControlVisibility(Document document)
        {
            this.uploadIndicator.IsVisible = false;
            this.uploadIndicator.IsRunning = false;
            this.busyBox.IsVisible = false;
            this.ProfileStack.IsVisible = false;
            this.PanNumberStack.IsVisible = false;
            this.AadharNumberStack.IsVisible = false;
            this.BankAccountStack.IsVisible = false;
            switch (document.Type)
            {
                case "Profile Pic":
                    this.ProfileStack.IsVisible = true;
                    break;
                case "PAN Card":
                    this.PanNumberStack.IsVisible = true;
                    this.PanNumber.Text = document.Number;
                    break;
                case "Aadhar Card":
                    this.AadharNumberStack.IsVisible = true;
                    this.AadharNumber.Text = document.Number;
                    break;
                case "Bank Account":
                    this.BankAccountStack.IsVisible = true;
                    this.AccountHolderName.Text = this._client.BankAccount.AccountHolderName;
                    this.AccountNumber.Text = this._client.BankAccount.AccountNumber;
                    this.BankName.Text = this._client.BankAccount.BankName;
                    this.IfscCode.Text = this._client.BankAccount.IfscCode;
                    break;
                default:
                    break;
            }
        }

        private void DisplayDoc(Document document)
        {
            // A null, empty or whitespace-only path shows the bundled placeholder. Any other path
            // is appended to the fixed base address.
            if (string.IsNullOrWhiteSpace(document.Path))
            {
                this.DocImage.Source = ImageSource.FromFile("notavailable.png");
                return;
            }

            this.DocImage.Source = ImageSource.FromUri(new Uri("https://files.example/documents/" + document.Path));
        }

        private async void SelectFileButton_Clicked(object sender, EventArgs e)
        {
            this._mediaFile = await this.SelectDocumentAsync();
            // FromStream takes a factory, so the stream is reopened from _mediaFile each time the
            // image loads. A null result resets the preview to the placeholder.
            this.DocImage.Source = this._mediaFile != null ? ImageSource.FromStream(() => this._mediaFile.GetStream()) : ImageSource.FromFile("notavailable.png");
        }

        private async Task<MediaFile> SelectDocumentAsync()
        {
            // The plugin must be initialized before its IsPickPhotoSupported flag is read.
            await CrossMedia.Current.Initialize();

            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                await this.DisplayAlert("Error", "This is not support on your device.", "Close");
                return null;
            }

            return await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions { PhotoSize = PhotoSize.Medium });
        }

        private async void CameraButton_Clicked(object sender, EventArgs e)
        {
            this._mediaFile = await this.TakePicAsync();
            this.DocImage.Source = this._mediaFile != null ? ImageSource.FromStream(() => this._mediaFile.GetStream()) : ImageSource.FromFile("notavailable.png");
        }

        private async Task<MediaFile> TakePicAsync()
        {
            try
            {
                // The camera check runs before any permission prompt, so devices without a camera
                // are never asked for permissions.
                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    await this.DisplayAlert("Ops", ":( No Camera detected.", "Close");
                    return null;
                }
                var cameraStatus = await CrossPermissions.Current.CheckPermissionStatusAsync<Plugin.Permissions.CameraPermission>();
                var storageStatus = await CrossPermissions.Current.CheckPermissionStatusAsync<Plugin.Permissions.StoragePermission>();
                // If either permission is missing, both are requested again. A photo is taken only
                // when both end up Granted.
                if (cameraStatus != Plugin.Permissions.Abstractions.PermissionStatus.Granted || storageStatus != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    cameraStatus = await CrossPermissions.Current.RequestPermissionAsync<Plugin.Permissions.CameraPermission>();
                    storageStatus = await CrossPermissions.Current.RequestPermissionAsync<Plugin.Permissions.StoragePermission>();
                }
                if (cameraStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted && storageStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    // SaveToAlbum also keeps a copy of the shot in the device album. The storage
                    // permission is checked alongside the camera permission.
                    var result = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions { SaveToAlbum = true, });
                    return result;
                }
                else
                {
                    await this.DisplayAlert("Permissions Denied", "Unable to take photos.", "Close");
                    return null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("EXCEPTION HERE =: " + ex);
                await this.DisplayAlert("Error", ex.Message, "Close");
                return null;
            }
        }

        /// <summary>
        /// Gathers every missing-field message into one string and throws once, so the user sees
        /// all problems together. Filled fields are copied into the document or the bank account as
        /// they are checked, even when another field fails. Example: a Bank Account with only the
        /// name and number filled gets both of those written, and the message joins the bank-name
        /// and IFSC errors.
        /// </summary>
        private void ValidateFormData(Document document)
        {
            var errorMsgs = string.Empty;
            // An existing stored path counts as a file, so details can be re-sent without a new
            // image. This reads _document, not the parameter; the only caller passes the same
            // object.
            if (string.IsNullOrEmpty(this._document.Path) && this._mediaFile == null)
            {
                errorMsgs += "Select file or Take Picture from Camera. ";
            }
            if (document.Type == "PAN Card")
            {
                // IsNullOrEmpty lets whitespace-only text pass as entered.
                if (string.IsNullOrEmpty(this.PanNumber.Text))
                {
                    errorMsgs += "Please enter Pan number. ";
                }
                else
                {
                    document.Number = this.PanNumber.Text;
                }
            }
            if (document.Type == "Aadhar Card")
            {
                if (string.IsNullOrEmpty(this.AadharNumber.Text))
                {
                    errorMsgs += "Please enter Adhar number. ";
                }
                else
                {
                    document.Number = this.AadharNumber.Text;
                }
            }
            if (document.Type == "Bank Account")
            {
                if (string.IsNullOrEmpty(this.AccountHolderName.Text))
                {
                    errorMsgs += "Please enter Account Holder name. ";
                }
                else
                {
                    this._client.BankAccount.AccountHolderName = this.AccountHolderName.Text;
                }
                if (string.IsNullOrEmpty(this.AccountNumber.Text))
                {
                    errorMsgs += "Please enter Account number. ";
                }
                else
                {
                    this._client.BankAccount.AccountNumber = this.AccountNumber.Text;
                }
                if (string.IsNullOrEmpty(this.BankName.Text))
                {
                    errorMsgs += "Please enter Bank name. ";
                }
                else
                {
                    this._client.BankAccount.BankName = this.BankName.Text;
                }
                if (string.IsNullOrEmpty(this.IfscCode.Text))
                {
                    errorMsgs += "Please enter Ifsc Code. ";
                }
                else
                {
                    this._client.BankAccount.IfscCode = this.IfscCode.Text;
                }
            }
            // Throwing is how failure reaches UploadButton_Clicked, whose catch shows the joined
            // messages.
            if (!string.IsNullOrEmpty(errorMsgs))
            {
                throw new Exception(errorMsgs);
            }
        }

        private async void UploadButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Validation runs before BusyIndicator, so a failed check never disables the
                // buttons. _mediaFile may be null here when the document already has a path.
                this.ValidateFormData(this._document);
                this.BusyIndicator();
                await App.RestService.UpdateDocument(this._document, this._mediaFile);
                this.NotBusyIndicator();
                // The page is popped only after UpdateDocument completes without throwing.
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                // Re-enables the controls so the user can correct the input and retry. The alert
                // is shown on the application's main page.
                this.NotBusyIndicator();
                await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error", ex.Message, "Close");
            }
        }

        /// <summary>
        /// Disables the pick, camera and upload buttons so no second selection or upload starts
        /// while one is running. NotBusyIndicator undoes exactly these changes.
        /// </summary>
        public void BusyIndicator()
        {
            this.uploadIndicator.IsVisible = true;
            this.uploadIndicator.IsRunning = true;
            this.busyBox.IsVisible = true;
            this.SelectFileButton.IsEnabled = false;
            this.CameraButton.IsEnabled = false;
            this.UploadButton.IsEnabled = false;
        }

        public void NotBusyIndicator()
        {
            this.uploadIndicator.IsVisible = false;
            this.uploadIndicator.IsRunning = false;
            this.busyBox.IsVisible = false;
            this.SelectFileButton.IsEnabled = true;
            this.CameraButton.IsEnabled = true;
            this.UploadButton.IsEnabled = true;
        }

        /// <summary>
        /// Skips ValidateFormData and RestService entirely, and needs only a picked or captured
        /// image.
        /// </summary>
        private async void DirectUpload(object sender, EventArgs e)
        {
            if (this._mediaFile == null)
            {
                await this.DisplayAlert("Error", "Either Select a file or Take Pic from Camera.", "Close");
                return;
            }

            using Stream fileStream = this._mediaFile.GetStream();
            CloudStorageAccount storageAccount = CloudStorageAccount.Parse("DefaultEndpointsProtocol=https;AccountName=<storage-account-name>;AccountKey=<storage-account-key>;EndpointSuffix=core.windows.net");

            CloudBlobClient blobClient = storageAccount.CreateCloudBlobClient();
            // CreateIfNotExistsAsync makes the first upload work even when the "images" container
            // does not exist yet.
            CloudBlobContainer container = blobClient.GetContainerReference("images");
            await container.CreateIfNotExistsAsync();
            var guid = Guid.NewGuid().ToString();
            // The blob name is a fresh GUID plus ".png", so each upload creates a new blob.
            // Nothing ties that blob to _document.
            CloudBlockBlob blob = container.GetBlockBlobReference(guid + ".png");
            // The stream from the using declaration stays open until the method returns, after the
            // upload and the alert.
            await blob.UploadFromStreamAsync(fileStream);

            await this.DisplayAlert("Uploaded", "Image uploaded to Blob Storage Successfully!", "OK");
        }
        private void OnLogoutClicked(object sender, EventArgs e)
        {
            // Replaces the whole navigation stack with a new one rooted at Login, so Back cannot
            // return to this page.
            Application.Current.MainPage = new NavigationPage(new Login())
            {
                BarBackgroundColor = Color.FromHex("#00CCD6"),
                BarTextColor = Color.Black
            };
        }

        private async void OnProfileClicked(object sender, EventArgs e)
        {
            // Pushed onto the current stack, so Back returns here.
            await Navigation.PushAsync(new Profile());
        }

        private void OnHomeClicked(object sender, EventArgs e)
        {
            // Replaces the main page, discarding the current navigation stack.
            Application.Current.MainPage = new MainPage();
        }
    }
}
