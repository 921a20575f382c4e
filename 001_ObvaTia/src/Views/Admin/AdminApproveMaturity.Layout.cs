/*
 * Builds the admin maturity-approval page in code: a framed grid of client and investment details,
 * a withdrawals list, four payment radio buttons, a reference entry and Pay/Reject buttons. Each
 * value, list and command binds by path to the page's binding context, which must expose these
 * properties; the radio handler expects that context to be an AdminApproveMaturityVM. Static
 * helpers build each cell and read styles, colors and fonts from the application resources.
 */
using System.Collections.Generic;
using ObvaTia.CustomRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    public partial class AdminApproveMaturity : ContentPage
    {
        private ListView listView;

        public AdminApproveMaturity()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            BackgroundColor = Color.White;

            NavigationPage.SetTitleView(this, new Label
            {
                Text = "Approve Maturity",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black
            });

            var profileItem = new ToolbarItem();
            profileItem.SetBinding(MenuItem.TextProperty, "ProfileName");
            ToolbarItems.Add(profileItem);

            var homeItem = new ToolbarItem { Text = "-" };
            homeItem.Clicked += OnHomeClicked;
            homeItem.IconImageSource = CreatePlatformIcon("homeMenu.png");
            ToolbarItems.Add(homeItem);

            var logoutItem = new ToolbarItem { Text = "-" };
            logoutItem.Clicked += OnLogoutClicked;
            logoutItem.IconImageSource = CreatePlatformIcon("signout.png");
            ToolbarItems.Add(logoutItem);

            var grid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(12)
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(220) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });

            var detailsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(12)
            };
            for (int i = 0; i < 5; i++)
            {
                detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(35) });
            }
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var clientName = CreateValueLabel("MaturityRequest.Client.Name");
            clientName.HorizontalOptions = LayoutOptions.StartAndExpand;
            detailsGrid.Children.Add(CreateDetailCell(0, 0, "Client Name:", clientName));
            detailsGrid.Children.Add(CreateDetailCell(0, 1, "Phone", CreateValueLabel("MaturityRequest.Client.Phone")));
            detailsGrid.Children.Add(CreateDetailCell(1, 0, "Email", CreateValueLabel("MaturityRequest.Client.Email")));
            detailsGrid.Children.Add(CreateDetailCell(1, 1, "Plan", CreateValueLabel("MaturityRequest.Investment.Name")));

            var paidDeposits = CreateValueLabel("MaturityRequest.Investment.PaidDeposits", "{0:N0}");
            paidDeposits.HorizontalOptions = LayoutOptions.StartAndExpand;
            detailsGrid.Children.Add(CreateDetailCell(2, 0, "Paid Deposits", paidDeposits));

            var pendingDeposits = CreateValueLabel("MaturityRequest.Investment.PendingDeposits", "{0:N0}");
            pendingDeposits.HorizontalOptions = LayoutOptions.StartAndExpand;
            detailsGrid.Children.Add(CreateDetailCell(2, 1, "Pending Deposits", pendingDeposits));

            var accumulatedInterest = CreateValueLabel("AccumulatedInterest", "{0:N0}");
            accumulatedInterest.HorizontalOptions = LayoutOptions.StartAndExpand;
            detailsGrid.Children.Add(CreateDetailCell(3, 0, "Accumulated Interest", accumulatedInterest));

            detailsGrid.Children.Add(CreateDetailCell(3, 1, "Maturity Amount", CreateAmountValue("MaturityRequest.MaturityAmount")));
            detailsGrid.Children.Add(CreateDetailCell(4, 0, "Withdrawal Amount", CreateAmountValue("MaturityRequest.WithdrawalAmount")));
            detailsGrid.Children.Add(CreateDetailCell(4, 1, "Balance Amount", CreateAmountValue("MaturityRequest.Balance")));

            var detailsFrame = new Frame
            {
                HasShadow = false,
                CornerRadius = 5,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Start,
                BorderColor = GetResource<Color>("TertiaryLight"),
                Content = detailsGrid
            };
            Grid.SetRow(detailsFrame, 0);
            grid.Children.Add(detailsFrame);

            var withdrawalsLabel = new Label
            {
                Text = "Withdrawals:",
                TextColor = GetResource<Color>("Secondary"),
                FontSize = 12,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetRow(withdrawalsLabel, 1);
            grid.Children.Add(withdrawalsLabel);

            listView = new ListView
            {
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                Header = ""
            };
            Grid.SetRow(listView, 2);
            listView.SetBinding(ListView.ItemsSourceProperty, "MaturityRequest.Investment.Withdrawals");

            listView.HeaderTemplate = CreateListHeaderTemplate();

            listView.ItemTemplate = new DataTemplate(new WithdrawalItemTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            grid.Children.Add(listView);

            var paymentGrid = new Grid();
            paymentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            for (int i = 0; i < 4; i++)
            {
                paymentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }
            paymentGrid.Children.Add(CreatePaymentOption(0, "GPay"));
            paymentGrid.Children.Add(CreatePaymentOption(1, "Cheque"));
            paymentGrid.Children.Add(CreatePaymentOption(2, "Cash"));
            paymentGrid.Children.Add(CreatePaymentOption(3, "NEFT"));

            var paymentFrame = new Frame
            {
                Style = GetResource<Style>("FrameStyle"),
                Content = paymentGrid
            };
            Grid.SetRow(paymentFrame, 3);
            grid.Children.Add(paymentFrame);

            var referenceEntry = new CustomEntry
            {
                WidthRequest = 170,
                Style = GetResource<Style>("SmallTextEntryStyle"),
                Placeholder = "enter reference"
            };
            referenceEntry.SetBinding(Entry.TextProperty, "Reference");

            var referenceFrame = new Frame
            {
                Style = GetResource<Style>("FrameStyle"),
                Content = referenceEntry
            };
            Grid.SetRow(referenceFrame, 4);
            grid.Children.Add(referenceFrame);

            var buttons = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 8, 0, 8)
            };
            Grid.SetRow(buttons, 5);

            var payButton = new Button
            {
                Text = "Pay",
                Style = GetResource<Style>("SaveButtonStyle"),
                WidthRequest = 175
            };
            payButton.SetBinding(Button.CommandProperty, "ApproveCommand");
            payButton.SetBinding(VisualElement.IsEnabledProperty, "AgreeTerms");
            buttons.Children.Add(payButton);

            var rejectButton = new Button
            {
                Text = "Reject",
                Style = GetResource<Style>("CancelButtonStyle"),
                WidthRequest = 175
            };
            rejectButton.SetBinding(Button.CommandProperty, "CancelCommand");
            buttons.Children.Add(rejectButton);

            grid.Children.Add(buttons);

            Content = grid;
        }

        /// <summary>
        /// The icon file is supplied only for Android and UWP; other platforms get no icon from
        /// this value.
        /// </summary>
        private static OnPlatform<ImageSource> CreatePlatformIcon(string file)
        {
            return new OnPlatform<ImageSource>
            {
                Platforms =
                {
                    new On
                    {
                        Platform = new List<string> { "Android", "UWP" },
                        Value = file
                    }
                }
            };
        }

        /// <summary>
        /// Stacks the caption above the value and sets the grid row and column on the stack, so the
        /// caller only needs to add it to a grid.
        /// </summary>
        private static StackLayout CreateDetailCell(int row, int column, string caption, View value)
        {
            var cell = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(cell, row);
            Grid.SetColumn(cell, column);
            cell.Children.Add(new Label
            {
                Text = caption,
                Style = GetResource<Style>("ProfileLabelStyle")
            });
            cell.Children.Add(value);
            return cell;
        }

        private static Label CreateValueLabel(string path, string stringFormat = null)
        {
            var label = new Label { Style = GetResource<Style>("ProfileValueStyle") };
            // A null format shows the raw value; "{0:N0}" shows 12345.6 as 12,346, with
            // culture-dependent separators.
            label.SetBinding(Label.TextProperty, path, stringFormat: stringFormat);
            return label;
        }

        private static StackLayout CreateAmountValue(string path)
        {
            var amount = new StackLayout { Orientation = StackOrientation.Horizontal };
            amount.Children.Add(new Label
            {
                Margin = new Thickness(0, 2, 0, 0),
                Style = GetResource<Style>("ProfileValueStyle"),
                Text = "\uF156",
                FontFamily = GetResource<string>("FontAwesomeSolid")
            });
            // The number follows an icon glyph drawn in the FontAwesomeSolid font.
            amount.Children.Add(CreateValueLabel(path, "{0:N0}"));
            return amount;
        }

        private static RadioButton CreatePaymentOption(int column, string option)
        {
            var radio = new RadioButton
            {
                FontSize = 13,
                Content = option,
                TextColor = GetResource<Color>("PrimaryDark"),
                GroupName = "PaymentOption",
                Value = option
            };
            Grid.SetRow(radio, 0);
            Grid.SetColumn(radio, column);
            // Checking an option runs the view model's SelectPaymentCommand with the option's own
            // text as the parameter.
            radio.CheckedChanged += (s, e) =>
            {
                // Unchecking also raises CheckedChanged, so only the newly checked option runs the
                // command.
                if (e.Value)
                    (radio.BindingContext as ViewModels.Admin.AdminApproveMaturityVM)?.SelectPaymentCommand.Execute(option);
            };
            return radio;
        }

        private static T GetResource<T>(string key)
        {
            // Throws if the key is absent or the resource is not of type T.
            return (T)Application.Current.Resources[key];
        }
    }
}
