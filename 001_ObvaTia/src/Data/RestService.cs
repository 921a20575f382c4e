/*
 * Wraps the app's HTTP API. Each public method builds a URL from AppSetting.BASE_URL and a path
 * constant, serializes a request object to JSON, sends it, and passes the reply to handleResponse.
 * handleResponse deserializes success bodies and turns error bodies into exceptions with readable
 * messages. Login or registration must run first, because they store the session token and the
 * current client; most later calls send that token as the Authorization header, and many build
 * their URL from the stored client's id. Several calls replace the stored client with the server's
 * returned copy, and the company record and payment key are cached after their first fetch.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Net.Http;
using Newtonsoft.Json;
using ObvaTia.Models;
using Plugin.Media.Abstractions;
using System.IO;

namespace ObvaTia.Data
{
    public class RestService
    {

        /// <summary>
        /// Path segments appended to AppSetting.BASE_URL after a slash; for example, CLIENTS
        /// followed by an id and INVESTMENTS gives BASE_URL/clients/{id}/investments.
        /// </summary>
        public const string REGISTER_CLIENT = "registerClient";
        public const string CLIENT_LOGIN = "clientLogin";
        public const string SEND_OTP = "sendOTP";
        public const string RESET_CLIENT = "resetClient";
        public const string CLIENTS = "clients";
        public const string RAZORPAY_KEY = "razorpayKey";
        public const string INVESTMENTS = "investments";
        public const string REFERRALS = "referrals";
        public const string DOCUMENTS = "documents";
        public const string COMPANY = "company";
        /// <summary>
        /// Last list fetched by GetClientsAsync; it is written and returned only there.
        /// </summary>
        private IEnumerable<Client> _clients;
        /// <summary>
        /// Session client. It is set by login or registration and replaced by the replies of
        /// AddInvestment, UpdateProfile, UpdateReferredBy, AddDeposit, AddWithdrawal,
        /// UpdateReferral and UpdateDocument. It stays null until the first login or registration,
        /// so any method that reads _client._id or _client.Email throws NullReferenceException
        /// before then.
        /// </summary>
        private Client _client;
        /// <summary>
        /// Company record cached by GetCompanyAsync and refreshed by UpdateCompany; null until
        /// first fetched.
        /// </summary>
        private Company _company;
        /// <summary>
        /// Turns a reply into T or an exception. A null reply gets a server-down message, and a
        /// success status deserializes the body into T. Otherwise the body sets the message: the
        /// bare text Forbidden gives a server-down message, and a JSON body such as {"error":"X"}
        /// throws with message X. If the body yields no ApiError, the raw body text becomes the
        /// message.
        /// </summary>
        async Task < T> handleResponse<T>(HttpResponseMessage response)
        {
            if (response == null)
            {
                throw new Exception("Server is Down. Please try after sometime.");
            }
            if (response.IsSuccessStatusCode)
            {
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
            }
            // Every exception raised in this block is caught below and rethrown as a plain
            // Exception carrying only its message, so callers see a single exception type. This
            // includes the messages built above and a JsonReaderException from a non-JSON body.
            try
            {
                var contentString = await response.Content.ReadAsStringAsync();
                if (contentString == "Forbidden")
                {
                    throw new Exception("Server is down! Please try after sometime.");
                }
                ApiError apiError = JsonConvert.DeserializeObject<ApiError>(contentString);
                if (apiError != null)
                {
                    throw new Exception(apiError.error);
                }
                throw new Exception(contentString);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        /// <summary>
        /// One HttpClient is shared by every call, and the token is attached to each request
        /// message, so every request carries whatever token is current when it is built.
        /// </summary>
        HttpClient httpClient = new HttpClient();
        /// <summary>
        /// Session token from login or registration, sent as the raw Authorization header value; it
        /// is empty before then. TryAddWithoutValidation adds it without header-format checks.
        /// </summary>
        private string _token = string.Empty;
        /// <summary>
        /// Payment key cached by GetRazorpayKeyAsync; empty or whitespace means it has not been
        /// fetched yet.
        /// </summary>
        private string _razorpaykey = string.Empty;
        public RestService()
        {
        }

        /// <summary>
        /// GETs BASE_URL/clients with the session token and stores and returns the deserialized
        /// list; it does not touch _client.
        /// </summary>
        public async Task<IEnumerable<Client>> GetClientsAsync()
        { 

            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS);
            try
            {
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Get };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                _clients = await handleResponse<IEnumerable<Client>>(response);
                return _clients;
            }
            catch(Exception e)
            {
                throw e;
            }

        }

        public async Task<string> GetRazorpayKeyAsync()
        {
            // A non-blank cached key skips the request, so the key is fetched once per RestService
            // instance, unless the server returns a blank key, which makes the next call fetch
            // again.
            if (!string.IsNullOrWhiteSpace(_razorpaykey))
            {
                return _razorpaykey;
            }

            Uri uri = new Uri(AppSetting.BASE_URL + "/" + RAZORPAY_KEY);
            try
            {
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Get };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                GetRazorpayResponse razorpayResponse = await handleResponse<GetRazorpayResponse>(response);
                _razorpaykey = razorpayResponse.RazorpayKey;
                return _razorpaykey;
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Returns the cached session client without sending a request; it is null before login or
        /// registration and otherwise holds the latest reply that replaced it.
        /// </summary>
        public Task<Client> GetClientAsync()
        {
           return Task.FromResult<Client> (_client);
        }
        /// <summary>
        /// POSTs the registration without an Authorization header; updatedBy is the new email and
        /// updatedOn is the device's local time. On success the returned client and token become
        /// the session, as in ClientLoginAsync.
        /// </summary>
        public async Task<Client> RegisterClientAsync(string name, string email, string password, string confirmPassword)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + REGISTER_CLIENT);
            try
            {
                var clientRequest = new ClientRegisterRequest
                {
                    name = name,
                    email = email,
                    password = password,
                    confirmPassword = confirmPassword,
                    updatedBy = email,
                    updatedOn = DateTime.Now
                };
                var content = new StringContent(JsonConvert.SerializeObject(clientRequest), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await httpClient.PostAsync(uri, content);
                ClientRegisterResponse clientRegisterResponse = await handleResponse<ClientRegisterResponse>(response);
                // Storing both values here is what lets the later authenticated calls work without
                // a separate login.
                _client = clientRegisterResponse.Client;
                _token = clientRegisterResponse.Token;
                return _client;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// POSTs email and password without a token; a successful reply replaces any earlier
        /// session client and token, so calling it again switches the session to the new account.
        /// </summary>
        public async Task<Client> ClientLoginAsync(string email, string password)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENT_LOGIN);

            try
            {
                var loginRequest = new ClientLoginRequest
                {
                    email = email,
                    password = password,
                };

                var content = new StringContent(JsonConvert.SerializeObject(loginRequest), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await httpClient.PostAsync(uri, content);
                ClientLoginResponse clientLoginResponse = await handleResponse<ClientLoginResponse>(response);
                _client = clientLoginResponse.Client;
                _token = clientLoginResponse.Token;
                return _client;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Asks the server to send an OTP for the email; no token is sent, the phone field stays
        /// unset, and session state is unchanged.
        /// </summary>
        public async Task<Otp> SendOTPAsync(string email)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + SEND_OTP);
            try
            {
                var sendOTPRequest = new OtpRequest
                {
                    email = email
                };
                var content = new StringContent(JsonConvert.SerializeObject(sendOTPRequest), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await httpClient.PostAsync(uri, content);
                return await handleResponse<Otp>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends the email, the OTP and the new password pair to BASE_URL/resetClient without a
        /// token; the server's result is returned as is and no cached state changes.
        /// </summary>
        public async Task<ResetResponse> ResetPasswordAsync(string email, string otp, string password, string confirmPassword)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + RESET_CLIENT);

            try
            {
                var resetRequest = new ResetRequest
                {
                    email = email,
                    otp = otp,
                    password = password,
                    confirmPassword = confirmPassword
                };
                var content = new StringContent(JsonConvert.SerializeObject(resetRequest), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await httpClient.PostAsync(uri, content);
                return await handleResponse<ResetResponse>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// POSTs the payment order to BASE_URL/clients/{session id}/createPaymentOrder and returns
        /// the server's order without changing any cached state.
        /// </summary>
        public async Task<Order> CreatePaymentOrder(PaymentOrder paymentOrder)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + _client._id + "/createPaymentOrder");

            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(paymentOrder), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Post, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                return await handleResponse<Order>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// POSTs a new investment for the session client; the server's updated client replaces
        /// _client, so GetClientAsync then returns that copy.
        /// </summary>
        public async Task AddInvestment(AddInvestmentRequest investmentRequest)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + _client._id + "/" + INVESTMENTS);

            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(investmentRequest), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Post, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                _client = await handleResponse<Client>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sends the profile fields of the passed client, but the URL always uses the session
        /// client's id, so only the logged-in account is updated. updatedBy is the passed client's
        /// email, and the reply replaces _client.
        /// </summary>
        public async Task UpdateProfile(Client client)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + _client._id);

            try
            {
                var updateProfileRequest = new UpdateProfileRequest
                {
                    name = client.Name,
                    address = client.Address,
                    dob = client.DOB,
                    nomineeName = client.NomineeName,
                    nomineeRelationship = client.NomineeRelationship,
                    nomineeAadharCard = client.NomineeAadharCard,
                    gender = client.Gender,
                    accountStatus = client.AccountStatus,
                    phone = client.Phone,
                    updatedBy = client.Email,
                    updatedOn = DateTime.Now
                };
                var content = new StringContent(JsonConvert.SerializeObject(updateProfileRequest), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Put, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                _client = await handleResponse<Client>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds the same body as UpdateProfile, but the URL uses the passed client's id and
        /// updatedBy comes from the caller. The reply is not read, and _client is left as it is.
        /// </summary>
        public async Task UpdateProfileByAdmin(Client client, string updatedBy)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + client._id);

            try
            {
                var updateProfileRequest = new UpdateProfileRequest
                {
                    name = client.Name,
                    address = client.Address,
                    dob = client.DOB,
                    nomineeName = client.NomineeName,
                    nomineeRelationship = client.NomineeRelationship,
                    nomineeAadharCard = client.NomineeAadharCard,
                    gender = client.Gender,
                    accountStatus = client.AccountStatus,
                    phone = client.Phone,
                    updatedBy = updatedBy,
                    updatedOn = DateTime.Now
                };
                var content = new StringContent(JsonConvert.SerializeObject(updateProfileRequest), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Put, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                await httpClient.SendAsync(request);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PUTs the referrer number to BASE_URL/clients/{session id}/referredBy with emailId as
        /// updatedBy; the reply replaces _client.
        /// </summary>
        public async Task UpdateReferredBy(int referredBy,string emailId)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + _client._id + "/referredBy");

            try
            {
                var updateReferredByRequest = new UpdateReferredByRequest
                {
                    referredBy = referredBy,
                    updatedBy = emailId,
                    updatedOn = DateTime.Now
                };
                var content = new StringContent(JsonConvert.SerializeObject(updateReferredByRequest), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Put, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                _client = await handleResponse<Client>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// POSTs to BASE_URL/clients/{session
        /// id}/investments/{investment_id}/deposits/{deposit_id}, taking the last two ids from the
        /// request; the reply replaces _client.
        /// </summary>
        public async Task AddDeposit(AddDepositRequest depositRequest)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + _client._id + "/" 
                + INVESTMENTS + "/" + depositRequest.investment_id + "/deposits/" + depositRequest.deposit_id);

            try
            {
                // Sets depositBy on the caller's own request object before it is serialized, so
                // the caller sees this change afterwards.
                depositRequest.depositBy = _client.Email;
                var content = new StringContent(JsonConvert.SerializeObject(depositRequest), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Post, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                _client = await handleResponse<Client>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Unlike AddDeposit, the client id comes from the request, so any client's deposit can be
        /// addressed. The reply is parsed as a Client only so that error bodies raise exceptions;
        /// the result is then dropped and _client stays as it was.
        /// </summary>
        public async Task UpdateDeposit(UpdateDepositRequest updateDepositRequest)
        {
                Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + updateDepositRequest.client_id + "/" 
                    + INVESTMENTS + "/" + updateDepositRequest.investment_id + "/deposits/" + updateDepositRequest.deposit_id);

            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(updateDepositRequest), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Put, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                await handleResponse<Client>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// POSTs a withdrawal to BASE_URL/clients/{session
        /// id}/investments/{investmentId}/withdrawals; the reply replaces _client.
        /// </summary>
        public async Task AddWithdrawal(String investmentId, AddWithdrawalRequest withdrawalRequest)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + _client._id + "/" + INVESTMENTS + "/" + investmentId + "/withdrawals");

            try
            {
                // Overwrites the caller's updatedBy and updatedOn, so any values the caller set in
                // them are not sent.
                withdrawalRequest.updatedBy = _client.Email;
                withdrawalRequest.updatedOn = DateTime.Now;
                var content = new StringContent(JsonConvert.SerializeObject(withdrawalRequest), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Post, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                _client = await handleResponse<Client>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PUTs the status change for the withdrawal named by the request's three ids; the reply is
        /// checked for errors and then dropped, leaving _client unchanged.
        /// </summary>
        public async Task UpdateWithdrawal(UpdateWithdrawalRequest updateWithdrawalRequest)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + updateWithdrawalRequest.client_id + "/"
                + INVESTMENTS + "/" + updateWithdrawalRequest.investment_id + "/withdrawals/" + updateWithdrawalRequest.withdrawal_id);

            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(updateWithdrawalRequest), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Put, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                await handleResponse<Client>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PUTs to BASE_URL/clients/{client_id}/referrals/{referral_id}/withdrawal; the reply
        /// replaces _client even when client_id names a client other than the session one.
        /// </summary>
        public async Task UpdateReferral(UpdateReferralRequest updateReferralRequest)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + updateReferralRequest.client_id + "/"
            + REFERRALS + "/" + updateReferralRequest.referral_id + "/withdrawal");

            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(updateReferralRequest), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Put, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                _client = await handleResponse<Client>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Same endpoint as UpdateReferral, but it keeps the cached client.
        /// </summary>
        public async Task UpdateAdminReferral(UpdateReferralRequest updateReferralRequest)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + updateReferralRequest.client_id + "/"
            + REFERRALS + "/" + updateReferralRequest.referral_id + "/withdrawal");

            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(updateReferralRequest), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Put, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                await handleResponse<Client>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// PUTs the request to BASE_URL/clients/{client_id}/investments/{investment_id}; the
        /// returned client is checked for errors and discarded, so _client is not refreshed.
        /// </summary>
        public async Task UpdateInvestment(UpdateInvestmentRequest updateInvestmentRequest)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + updateInvestmentRequest.client_id + "/"
                + INVESTMENTS + "/" + updateInvestmentRequest.investment_id);
            try
            {
                var content = new StringContent(JsonConvert.SerializeObject(updateInvestmentRequest), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Put, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                await handleResponse<Client>(response);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Copies the stream from its current position to its end into a new byte array; the stream
        /// is not disposed here.
        /// </summary>
        private byte[] GetBytes(Stream sourceStream)
        {
                using (var ms = new MemoryStream())
            {
                sourceStream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Uploads a document as multipart form data to the session client's documents path. A file
        /// part is added only when mediaFile is not null. _id and type are always sent, number only
        /// for Aadhar Card or PAN Card, and the four bank fields only for Bank Account. The reply
        /// replaces _client. There is no try/catch here, but the other methods only rethrow, so
        /// errors reach the caller the same way.
        /// </summary>
        public async Task UpdateDocument(Document document,MediaFile mediaFile)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + CLIENTS + "/" + _client._id + "/" + DOCUMENTS);
            var multiPartContent = new MultipartFormDataContent();
            if(mediaFile != null)
            {
                // using var disposes the media stream when the if block ends, after its bytes have
                // been copied.
                using var sourceStream = mediaFile.GetStream();
                var content = new ByteArrayContent(GetBytes(sourceStream));
                content.Headers.ContentType = System.Net.Http.Headers.MediaTypeHeaderValue.Parse("multipart/form-data");
                // The file part is always named doc1.jpg, whatever the media's real name or type.
                multiPartContent.Add(content, "file", "doc1.jpg");
            }
            multiPartContent.Add(new StringContent(document._id),"_id");
            multiPartContent.Add(new StringContent(document.Type), "type");
            if(document.Type == "Aadhar Card" || document.Type == "PAN Card")
            {
                multiPartContent.Add(new StringContent(document.Number), "number");
            }
            if (document.Type == "Bank Account")
            {
                // The bank fields come from the cached _client.BankAccount, not from the document,
                // so the session client's bank account must be filled in first; a null BankAccount
                // throws here.
                multiPartContent.Add(new StringContent(_client.BankAccount.AccountHolderName), "accountHolderName");
                multiPartContent.Add(new StringContent(_client.BankAccount.AccountNumber), "accountNumber");
                multiPartContent.Add(new StringContent(_client.BankAccount.BankName), "bankName");
                multiPartContent.Add(new StringContent(_client.BankAccount.IfscCode), "ifscCode");
            }
            var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Post, Content = multiPartContent };
            request.Headers.TryAddWithoutValidation("Authorization", _token);
            HttpResponseMessage response = await httpClient.SendAsync(request);
            _client = await handleResponse<Client>(response);
        }

        /// <summary>
        /// Returns the cached company when there is one; the first call GETs BASE_URL/company with
        /// the token and caches the result. Only UpdateCompany refreshes this cache, so changes
        /// made elsewhere are not seen.
        /// </summary>
        public async Task<Company> GetCompanyAsync()
        {
            if(_company != null)
            {
                return _company;
            }

            Uri uri = new Uri(AppSetting.BASE_URL + "/" + COMPANY);
            try
            {
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Get };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                _company = await handleResponse<Company>(response);
                return _company;
            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// PUTs every company field with updatedBy taken from the session client's email, so a
        /// login must come first; the server's reply replaces the cached company and is returned.
        /// </summary>
        public async Task<Company> UpdateCompany(Company company)
        {
            Uri uri = new Uri(AppSetting.BASE_URL + "/" + COMPANY);

            try
            {
                var updateCompanyRequest = new UpdateCompanyRequest
                {
                    name = company.Name,
                    email = company.Email,
                    phone = company.Phone,
                    landline = company.Landline,
                    address = company.Address,
                    city = company.City,
                    state = company.State,
                    pinCode = company.PinCode,
                    yearlyInterestRate = company.YearlyInterestRate,
                    accountName = company.AccountName,
                    accountNumber = company.AccountNumber,
                    bankBranch = company.BankBranch,
                    bankIFSC = company.BankIFSC,
                    bankMICR = company.BankMICR,
                    bankName = company.BankName,
                    gpay_id = company.Gpay_id,
                    gpay_mc = company.Gpay_mc,
                    updatedBy = _client.Email,
                    updatedOn = DateTime.Now
                };
                var content = new StringContent(JsonConvert.SerializeObject(updateCompanyRequest), Encoding.UTF8, "application/json");
                var request = new HttpRequestMessage { RequestUri = uri, Method = HttpMethod.Put, Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", _token);
                HttpResponseMessage response = await httpClient.SendAsync(request);
                _company = await handleResponse<Company>(response);
                return _company;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
