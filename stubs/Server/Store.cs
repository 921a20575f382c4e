// Stands in for ObvaTia's backend: its in-memory data, accounts, tokens and the rules the endpoints share.
using System.Security.Cryptography;
using System.Text;

namespace Stubs.Server
{
    public class ApiException : Exception
    {
        public ApiException(int status, string message) : base(message)
        {
            Status = status;
        }

        public int Status { get; }
    }

    public class Store
    {
        private readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();
        private readonly Dictionary<string, (string Code, DateTime Expires)> _otps = new Dictionary<string, (string, DateTime)>();
        private int _lastClientCode;
        private int _lastInvestment;

        public Store(IConfiguration configuration)
        {
            Company = configuration.GetSection("Company").Get<Company>() ?? new Company();
            Company.YearlyInterestRate ??= 0;
            Company.UpdatedOn = DateTime.UtcNow;
            RazorpayKey = configuration["Razorpay:Key"] ?? string.Empty;
            var admin = configuration.GetSection("Admin");
            if (!string.IsNullOrWhiteSpace(admin["Email"]))
            {
                var client = AddClient(admin["Name"] ?? "Admin", admin["Email"], admin["Password"] ?? string.Empty);
                client.IsAdmin = true;
                client.AccountStatus = "Active";
            }
        }

        public List<Client> Clients { get; } = new List<Client>();
        public List<Order> Orders { get; } = new List<Order>();
        public Company Company { get; set; }
        public string RazorpayKey { get; }

        public static string NewId(int bytes = 12) => Convert.ToHexString(RandomNumberGenerator.GetBytes(bytes)).ToLowerInvariant();

        public static ApiException Error(int status, string message) => new ApiException(status, message);

        public static void FailIf(bool failed, int status, string message)
        {
            if (failed)
            {
                throw new ApiException(status, message);
            }
        }

        public static DateTime Utc(DateTime? value)
        {
            if (value == null || value.Value == DateTime.MinValue)
            {
                return DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc);
            }
            return value.Value.Kind == DateTimeKind.Local ? value.Value.ToUniversalTime() : DateTime.SpecifyKind(value.Value, DateTimeKind.Utc);
        }

        public Client AddClient(string name, string email, string password)
        {
            var now = DateTime.UtcNow;
            var client = new Client
            {
                _id = NewId(),
                Name = name,
                Email = email.Trim(),
                ClientCode = ++_lastClientCode,
                PasswordHash = Hash(password),
                UpdatedBy = email,
                UpdatedOn = now
            };
            foreach (var type in new[] { "Profile Pic", "PAN Card", "Aadhar Card", "Bank Account" })
            {
                client.Documents.Add(new Document { _id = NewId(), Type = type });
            }
            Clients.Add(client);
            return client;
        }

        public Client FindByEmail(string email) =>
            Clients.FirstOrDefault(c => string.Equals(c.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

        public bool CheckPassword(Client client, string password) =>
            CryptographicOperations.FixedTimeEquals(Encoding.UTF8.GetBytes(client.PasswordHash), Encoding.UTF8.GetBytes(Hash(password, client.PasswordHash.Split(':')[0])));

        public void SetPassword(Client client, string password) => client.PasswordHash = Hash(password);

        public string IssueToken(Client client)
        {
            var token = NewId(32);
            _tokens[token] = client._id;
            return token;
        }

        public Client Authenticate(string token)
        {
            FailIf(string.IsNullOrEmpty(token) || !_tokens.ContainsKey(token), 401, "Please login again.");
            return Clients.First(c => c._id == _tokens[token]);
        }

        /// <summary>
        /// The client named in the path: the caller itself, or anyone when the caller is an admin.
        /// </summary>
        public Client Target(Client caller, string id)
        {
            if (caller._id == id)
            {
                return caller;
            }
            FailIf(!caller.IsAdmin, 403, "You are not allowed to do this.");
            return Clients.FirstOrDefault(c => c._id == id) ?? throw Error(404, "Client not found.");
        }

        public static void RequireAdmin(Client caller) => FailIf(!caller.IsAdmin, 403, "Only an admin can do this.");

        public static Investment FindInvestment(Client client, string id) =>
            client.Investments.FirstOrDefault(i => i._id == id) ?? throw Error(404, "Investment not found.");

        public static Deposit FindDeposit(Investment investment, string id) =>
            investment.Deposits.FirstOrDefault(d => d._id == id) ?? throw Error(404, "Deposit not found.");

        public string NewInvestmentName(string plan) => $"{plan}-{++_lastInvestment:D4}";

        public string SendOtp(string email)
        {
            var client = FindByEmail(email) ?? throw Error(404, "No account with this email.");
            var code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6");
            _otps[client.Email.ToLowerInvariant()] = (code, DateTime.UtcNow.AddMinutes(10));
            Console.WriteLine($"OTP for {client.Email}: {code}");
            return code;
        }

        public bool TakeOtp(string email, string code)
        {
            var key = email?.Trim().ToLowerInvariant() ?? string.Empty;
            if (!_otps.TryGetValue(key, out var otp) || otp.Code != code || otp.Expires < DateTime.UtcNow)
            {
                return false;
            }
            _otps.Remove(key);
            return true;
        }

        /// <summary>
        /// When a referred client's first plan becomes Active, the referrer's entry for that client gets
        /// its benefit as the plan terms give it: Monthly 2.5%, Yearly by period (1 year 0.5%, 2 years 0.625%,
        /// 3 years 0.834%, 4 years 1.25%, 5 years and more 2.5%) of the plan's deposit amount.
        /// </summary>
        public void PlanActivated(Client client, Investment investment)
        {
            if (client.ReferredBy == 0 || client.Investments.Any(i => i != investment && (i.Status == "Active" || i.Status == "Closed" || i.Status == "Cancelled")))
            {
                return;
            }
            var referral = Clients.FirstOrDefault(c => c.ClientCode == client.ReferredBy)?.Referrals
                .FirstOrDefault(r => r.Client_id == client._id && r.Withdrawal == null);
            if (referral == null)
            {
                return;
            }
            var yearly = new[] { 0.5m, 0.625m, 0.834m, 1.25m, 2.5m };
            var rate = investment.InvestmentPlan == "Yearly" ? yearly[Math.Clamp(investment.InvestmentPeriod, 1, 5) - 1] : 2.5m;
            referral.Withdrawal = new Withdrawal
            {
                _id = NewId(),
                Amount = Math.Round(investment.DepositAmount * rate / 100, 2),
                Status = "Created",
                WithdrawalFor = "Referral",
                UpdatedBy = client.Email,
                UpdatedOn = DateTime.UtcNow
            };
            referral.UpdatedOn = DateTime.UtcNow;
        }

        private static string Hash(string password, string salt = null)
        {
            salt ??= NewId(16);
            return salt + ":" + Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(salt + password)));
        }
    }
}
