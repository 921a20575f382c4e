// Stands in for ObvaTia's backend: builds the web app and maps every endpoint the app's RestService calls.
using System.Globalization;
using System.Text.Json.Serialization;

namespace Stubs.Server
{
    public static class ServerHost
    {
        /// <summary>
        /// Builds the server from appsettings.json and the given arguments (e.g. "--Admin:Password=x").
        /// </summary>
        public static WebApplication Build(params string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull);
            builder.Services.Configure<RouteHandlerOptions>(o => o.ThrowOnBadRequest = true);
            builder.Services.AddSingleton<Store>();
            var app = builder.Build();
            app.Services.GetRequiredService<Store>();
            var gate = new SemaphoreSlim(1, 1);
            app.UseStatusCodePages(c => WriteError(c.HttpContext, c.HttpContext.Response.StatusCode, "Request failed."));
            app.Use(async (context, next) =>
            {
                await gate.WaitAsync();
                try
                {
                    await next();
                }
                catch (Exception e) when (!context.Response.HasStarted)
                {
                    await WriteError(context, e is ApiException a ? a.Status : e is BadHttpRequestException b ? b.StatusCode : 500, e.Message);
                }
                finally
                {
                    gate.Release();
                }
            });
            MapAccounts(app);
            MapInvestments(app);
            MapOthers(app);
            return app;
        }

        /// <summary>
        /// Builds and starts the server on url (e.g. "http://127.0.0.1:5123"); stop it with StopAsync.
        /// </summary>
        public static WebApplication Start(string url, params string[] args)
        {
            var app = Build(args);
            app.Urls.Clear();
            app.Urls.Add(url);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        private static Task WriteError(HttpContext context, int status, string message)
        {
            context.Response.StatusCode = status;
            return context.Response.WriteAsJsonAsync(new { error = message });
        }

        private static Client Caller(HttpContext context, Store store) =>
            store.Authenticate(context.Request.Headers.Authorization.ToString());

        private static object Session(Store store, Client client) => new { token = store.IssueToken(client), client };

        private static void MapAccounts(WebApplication app)
        {
            app.MapPost("/registerClient", (Store s, ClientRequest r) =>
            {
                Store.FailIf(string.IsNullOrWhiteSpace(r.name) || string.IsNullOrWhiteSpace(r.email) || string.IsNullOrEmpty(r.password), 400, "Name, email and password are required.");
                Store.FailIf(r.password != r.confirmPassword, 400, "Password and confirm password do not match.");
                Store.FailIf(s.FindByEmail(r.email) != null, 409, "Email already registered.");
                return Session(s, s.AddClient(r.name.Trim(), r.email, r.password));
            });

            app.MapPost("/clientLogin", (Store s, ClientRequest r) =>
            {
                var client = s.FindByEmail(r.email);
                Store.FailIf(client == null || !s.CheckPassword(client, r.password ?? string.Empty), 401, "Invalid email or password.");
                return Session(s, client);
            });

            app.MapPost("/sendOTP", (Store s, ClientRequest r) =>
            {
                s.SendOtp(r.email);
                return new { email = r.email.Trim(), expiresOn = DateTime.UtcNow.AddMinutes(10) };
            });

            app.MapPost("/resetClient", (Store s, ClientRequest r) =>
            {
                var client = s.FindByEmail(r.email) ?? throw Store.Error(404, "No account with this email.");
                Store.FailIf(string.IsNullOrEmpty(r.password) || r.password != r.confirmPassword, 400, "Password and confirm password do not match.");
                Store.FailIf(!s.TakeOtp(r.email, r.otp), 400, "Invalid or expired OTP.");
                s.SetPassword(client, r.password);
                return new { result = "Password reset successful" };
            });

            app.MapGet("/clients", (HttpContext h, Store s) =>
            {
                var caller = Caller(h, s);
                return caller.IsAdmin ? s.Clients.OrderBy(c => c.ClientCode).ToList() : new List<Client> { caller };
            });

            app.MapPut("/clients/{id}", (HttpContext h, Store s, string id, ClientRequest r) =>
            {
                var caller = Caller(h, s);
                var client = s.Target(caller, id);
                client.Name = r.name ?? client.Name;
                client.Address = r.address;
                client.Gender = r.gender;
                client.Phone = r.phone;
                client.NomineeName = r.nomineeName;
                client.NomineeRelationship = r.nomineeRelationship;
                client.NomineeAadharCard = r.nomineeAadharCard;
                if (!string.IsNullOrEmpty(r.dob) && r.dob.Length >= 10)
                {
                    // A calendar date: its day is kept as written, whatever offset came with it.
                    client.DOB = DateTime.ParseExact(r.dob.Substring(0, 10), "yyyy-MM-dd", CultureInfo.InvariantCulture,
                        DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                }
                if (caller.IsAdmin && !string.IsNullOrEmpty(r.accountStatus))
                {
                    client.AccountStatus = r.accountStatus;
                }
                client.UpdatedBy = caller.Email;
                client.UpdatedOn = DateTime.UtcNow;
                return client;
            });

            app.MapPut("/clients/{id}/referredBy", (HttpContext h, Store s, string id, ClientRequest r) =>
            {
                var client = s.Target(Caller(h, s), id);
                var referrer = s.Clients.FirstOrDefault(c => c.ClientCode == r.referredBy);
                Store.FailIf(client.ReferredBy != 0, 400, "Referral is already updated.");
                Store.FailIf(referrer == null || referrer == client, 400, "Invalid Referral Code.");
                client.ReferredBy = referrer.ClientCode;
                client.UpdatedOn = DateTime.UtcNow;
                referrer.Referrals.Add(new Referral
                {
                    _id = Store.NewId(),
                    Client_id = client._id,
                    ClientCode = client.ClientCode.ToString(CultureInfo.InvariantCulture),
                    Name = client.Name,
                    UpdatedOn = DateTime.UtcNow
                });
                return client;
            });

            app.MapPost("/clients/{id}/documents", async (HttpContext h, Store s, string id) =>
            {
                var client = s.Target(Caller(h, s), id);
                Store.FailIf(!h.Request.HasFormContentType, 400, "A multipart form is expected.");
                var form = await h.Request.ReadFormAsync();
                var document = client.Documents.FirstOrDefault(d => d._id == form["_id"].ToString()) ?? throw Store.Error(404, "Document not found.");
                Store.FailIf(document.Type != form["type"].ToString(), 400, "Document type does not match.");
                var file = form.Files["file"];
                Store.FailIf(file == null && string.IsNullOrEmpty(document.Path), 400, "Please upload the document.");
                if (file != null)
                {
                    using var stream = new MemoryStream();
                    await file.CopyToAsync(stream);
                    document.Content = stream.ToArray();
                    document.Path = $"{client._id}_{document._id}.jpg";
                    document.Format = "jpg";
                }
                if (document.Type == "PAN Card" || document.Type == "Aadhar Card")
                {
                    document.Number = form["number"];
                }
                if (document.Type == "Bank Account")
                {
                    client.BankAccount = new BankAccount
                    {
                        AccountHolderName = form["accountHolderName"],
                        AccountNumber = form["accountNumber"],
                        BankName = form["bankName"],
                        IfscCode = form["ifscCode"]
                    };
                }
                client.UpdatedOn = DateTime.UtcNow;
                return client;
            });
        }

        private static void MapInvestments(WebApplication app)
        {
            app.MapPost("/clients/{id}/investments", (HttpContext h, Store s, string id, InvestmentRequest r) =>
            {
                var client = s.Target(Caller(h, s), id);
                Store.FailIf(r.investmentPlan != "Monthly" && r.investmentPlan != "Yearly", 400, "Plan must be Monthly or Yearly.");
                Store.FailIf(r.investmentPeriod is not > 0 || r.depositAmount is not > 0 || r.deposits == null || r.deposits.Count == 0, 400, "Period, amount and deposits are required.");
                Store.FailIf(r.status != "Active" && r.status != "Requested", 400, "Status must be Active or Requested.");
                var now = DateTime.UtcNow;
                var investment = new Investment
                {
                    _id = Store.NewId(),
                    Name = s.NewInvestmentName(r.investmentPlan),
                    InvestmentPlan = r.investmentPlan,
                    InvestmentPeriod = r.investmentPeriod.Value,
                    InvestmentDate = r.investmentDate == null ? now.Date : Store.Utc(r.investmentDate),
                    DepositAmount = r.depositAmount.Value,
                    YearlyInterestRate = r.yearlyInterestRate ?? s.Company.YearlyInterestRate.Value,
                    WithdrawalSchedule = r.withdrawalSchedule,
                    NomineeName = r.nomineeName,
                    Status = r.status,
                    UpdatedBy = client.Email,
                    UpdatedOn = now,
                    Deposits = r.deposits.Select(d => new Deposit
                    {
                        _id = Store.NewId(),
                        Amount = d.amount ?? r.depositAmount.Value,
                        DueDate = Store.Utc(d.dueDate),
                        DepositDate = d.depositDate == null || d.depositDate == DateTime.MinValue ? null : Store.Utc(d.depositDate),
                        DepositMode = d.depositMode,
                        Reference = d.reference,
                        Payment_id = d.payment_id,
                        Action = d.action,
                        Status = d.status ?? "Due",
                        DepositBy = d.depositDate == null || d.depositDate == DateTime.MinValue ? null : client.Email,
                        UpdatedBy = client.Email,
                        UpdatedOn = now
                    }).ToList()
                };
                client.Investments.Add(investment);
                client.UpdatedOn = now;
                if (investment.Status == "Active")
                {
                    s.PlanActivated(client, investment);
                }
                return client;
            });

            app.MapPut("/clients/{id}/investments/{investmentId}", (HttpContext h, Store s, string id, string investmentId, PaymentRequest r) =>
            {
                var caller = Caller(h, s);
                Store.RequireAdmin(caller);
                var client = s.Target(caller, id);
                var investment = Store.FindInvestment(client, investmentId);
                Store.FailIf(r.investmentStatus != "Closed" && r.investmentStatus != "Cancelled", 400, "Status must be Closed or Cancelled.");
                investment.Status = r.investmentStatus;
                investment.UpdatedOn = client.UpdatedOn = DateTime.UtcNow;
                investment.Withdrawals.Add(new Withdrawal
                {
                    _id = Store.NewId(),
                    Amount = r.amount ?? 0,
                    Status = r.withdrawalStatus ?? "Paid",
                    WithdrawalFor = r.withdrawalFor,
                    WithdrawalMode = r.withdrawalMode,
                    Reference = r.reference,
                    UpdatedBy = caller.Email,
                    UpdatedOn = DateTime.UtcNow
                });
                return client;
            });

            app.MapPost("/clients/{id}/investments/{investmentId}/deposits/{depositId}", (HttpContext h, Store s, string id, string investmentId, string depositId, PaymentRequest r) =>
            {
                var client = s.Target(Caller(h, s), id);
                var investment = Store.FindInvestment(client, investmentId);
                var deposit = Store.FindDeposit(investment, depositId);
                Store.FailIf(r.status != "Paid" && r.status != "Requested", 400, "Status must be Paid or Requested.");
                var now = DateTime.UtcNow;
                deposit.Status = r.status;
                deposit.Amount = r.amount is > 0 ? r.amount.Value : deposit.Amount;
                deposit.DepositDate = r.depositDate == null || r.depositDate == DateTime.MinValue ? now : Store.Utc(r.depositDate);
                deposit.DepositMode = r.depositMode;
                deposit.Reference = r.reference;
                deposit.Payment_id = r.payment_id;
                deposit.Action = r.action;
                deposit.DepositBy = client.Email;
                deposit.UpdatedBy = client.Email;
                deposit.UpdatedOn = investment.UpdatedOn = client.UpdatedOn = now;
                return client;
            });

            app.MapPut("/clients/{id}/investments/{investmentId}/deposits/{depositId}", (HttpContext h, Store s, string id, string investmentId, string depositId, PaymentRequest r) =>
            {
                var caller = Caller(h, s);
                Store.RequireAdmin(caller);
                var client = s.Target(caller, id);
                var investment = Store.FindInvestment(client, investmentId);
                var deposit = Store.FindDeposit(investment, depositId);
                Store.FailIf(r.status != "Paid" && r.status != "Rejected", 400, "Status must be Paid or Rejected.");
                var wasActive = investment.Status == "Active";
                deposit.Status = r.status;
                investment.Status = string.IsNullOrEmpty(r.investmentStatus) ? investment.Status : r.investmentStatus;
                deposit.UpdatedBy = caller.Email;
                deposit.UpdatedOn = investment.UpdatedOn = client.UpdatedOn = DateTime.UtcNow;
                if (!wasActive && investment.Status == "Active")
                {
                    s.PlanActivated(client, investment);
                }
                return client;
            });

            app.MapPost("/clients/{id}/investments/{investmentId}/withdrawals", (HttpContext h, Store s, string id, string investmentId, PaymentRequest r) =>
            {
                var client = s.Target(Caller(h, s), id);
                var investment = Store.FindInvestment(client, investmentId);
                investment.Withdrawals.Add(new Withdrawal
                {
                    _id = Store.NewId(),
                    Amount = r.amount ?? 0,
                    Status = "Requested",
                    WithdrawalFor = r.withdrawalFor ?? "Interest",
                    UpdatedBy = client.Email,
                    UpdatedOn = DateTime.UtcNow
                });
                investment.UpdatedOn = client.UpdatedOn = DateTime.UtcNow;
                return client;
            });

            app.MapPut("/clients/{id}/investments/{investmentId}/withdrawals/{withdrawalId}", (HttpContext h, Store s, string id, string investmentId, string withdrawalId, PaymentRequest r) =>
            {
                var caller = Caller(h, s);
                Store.RequireAdmin(caller);
                var client = s.Target(caller, id);
                var investment = Store.FindInvestment(client, investmentId);
                var withdrawal = investment.Withdrawals.FirstOrDefault(w => w._id == withdrawalId) ?? throw Store.Error(404, "Withdrawal not found.");
                Decide(withdrawal, caller, r);
                investment.UpdatedOn = client.UpdatedOn = DateTime.UtcNow;
                return client;
            });
        }

        private static void Decide(Withdrawal withdrawal, Client admin, PaymentRequest r)
        {
            Store.FailIf(r.status != "Paid" && r.status != "Rejected", 400, "Status must be Paid or Rejected.");
            withdrawal.Status = r.status;
            withdrawal.WithdrawalMode = r.withdrawalMode;
            withdrawal.Reference = r.reference;
            withdrawal.UpdatedBy = admin.Email;
            withdrawal.UpdatedOn = DateTime.UtcNow;
        }

        private static void MapOthers(WebApplication app)
        {
            app.MapPut("/clients/{id}/referrals/{referralId}/withdrawal", (HttpContext h, Store s, string id, string referralId, PaymentRequest r) =>
            {
                var caller = Caller(h, s);
                var client = s.Target(caller, id);
                var referral = client.Referrals.FirstOrDefault(x => x._id == referralId) ?? throw Store.Error(404, "Referral not found.");
                var withdrawal = referral.Withdrawal ?? throw Store.Error(400, "No referral benefit yet.");
                if (r.status == "Requested")
                {
                    withdrawal.Status = "Requested";
                    withdrawal.UpdatedBy = caller.Email;
                    withdrawal.UpdatedOn = DateTime.UtcNow;
                }
                else
                {
                    Store.RequireAdmin(caller);
                    Decide(withdrawal, caller, r);
                }
                referral.UpdatedOn = client.UpdatedOn = DateTime.UtcNow;
                return client;
            });

            app.MapPost("/clients/{id}/createPaymentOrder", (HttpContext h, Store s, string id, PaymentRequest r) =>
            {
                var client = s.Target(Caller(h, s), id);
                var order = new Order
                {
                    Id = "order_" + Store.NewId(7),
                    Amount = r.amount ?? 0,
                    Currency = "INR",
                    Status = "created",
                    Client_id = client._id,
                    CreatedOn = DateTime.UtcNow
                };
                s.Orders.Add(order);
                return order;
            });

            app.MapGet("/razorpayKey", (HttpContext h, Store s) =>
            {
                Caller(h, s);
                return new { razorpayKey = s.RazorpayKey };
            });

            app.MapGet("/company", (HttpContext h, Store s) =>
            {
                Caller(h, s);
                return s.Company;
            });

            app.MapPut("/company", (HttpContext h, Store s, Company r) =>
            {
                var caller = Caller(h, s);
                Store.RequireAdmin(caller);
                r.YearlyInterestRate ??= s.Company.YearlyInterestRate;
                r.UpdatedBy = caller.Email;
                r.UpdatedOn = DateTime.UtcNow;
                s.Company = r;
                return r;
            });
        }
    }
}
