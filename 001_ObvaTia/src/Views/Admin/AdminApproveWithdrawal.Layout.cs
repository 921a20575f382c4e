/*
 * Builds in code the admin page for approving a withdrawal request. It shows a bordered summary
 * grid of client, plan and amount fields, then a list of earlier withdrawals, four payment-method
 * radio buttons, a reference entry, and approve and reject buttons. All values and commands come
 * from bindings against the page's BindingContext. The radio buttons pass the chosen option to the
 * view model's select-payment command.
 */
using System;
using Xamarin.Forms;
using ObvaTia.CustomRenderer;
using ObvaTia.ViewModels;

namespace ObvaTia.Views.Admin
{
    public partial class AdminApproveWithdrawal : ContentPage
    {
        private ListView listView;

        public AdminApproveWithdrawal()
        {
          InitializeComponent();
          this.BackgroundColor = Color.White;
        }

        void InitializeComponent()
        {
            var resources = Application.Current.Resources;

            BackgroundColor = Color.White;

            var titleLabel = new Label
            {
                Text = "Approve Withdrawal",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black
            };
            NavigationPage.SetTitleView(this, titleLabel);

            var profileItem = new ToolbarItem();
            profileItem.SetBinding(MenuItem.TextProperty, "ProfileName");
            ToolbarItems.Add(profileItem);

            var homeItem = new ToolbarItem { Text = "-", IconImageSource = PlatformIcon("homeMenu.png") };
            homeItem.Clicked += OnHomeClicked;
            ToolbarItems.Add(homeItem);

            var logoutItem = new ToolbarItem { Text = "-", IconImageSource = PlatformIcon("signout.png") };
            logoutItem.Clicked += OnLogoutClicked;
            ToolbarItems.Add(logoutItem);

            var layout = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(12),
                RowDefinitions =
                {
                    new RowDefinition { Height = 200 },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = 60 }
                }
            };

            // Request summary
            var details = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(12),
                RowDefinitions =
                {
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = 40 },
                    new RowDefinition { Height = 40 }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            details.Children.Add(CreateDetail(resources, 0, 0, "Client Name:", "WithdrawalRequest.Client.Name", null, true));
            details.Children.Add(CreateDetail(resources, 0, 1, "Phone", "WithdrawalRequest.Client.Phone", null, false));
            details.Children.Add(CreateDetail(resources, 1, 0, "Email", "WithdrawalRequest.Client.Email", null, false));
            details.Children.Add(CreateDetail(resources, 1, 1, "Plan", "WithdrawalRequest.Investment.Name", null, false));
            details.Children.Add(CreateDetail(resources, 2, 0, "Paid Deposits", "WithdrawalRequest.Investment.PaidDeposits", "{0:N0}", true));
            details.Children.Add(CreateDetail(resources, 2, 1, "Pending Deposits", "WithdrawalRequest.Investment.PendingDeposits", "{0:N0}", true));
            details.Children.Add(CreateDetail(resources, 3, 0, "Accumulated Interest", "AccumulatedInterest", "{0:N0}", true));

            var amountStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(amountStack, 3);
            Grid.SetColumn(amountStack, 1);
            amountStack.Children.Add(new Label { Text = "Amount Requested", Style = (Style)resources["ProfileLabelStyle"] });
            var amountRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            amountRow.Children.Add(new Label
            {
                Margin = new Thickness(0, 2, 0, 0),
                Style = (Style)resources["ProfileValueStyle"],
                Text = "\uF156",
                FontFamily = (string)resources["FontAwesomeSolid"]
            });
            var amountValue = new Label { Style = (Style)resources["ProfileValueStyle"] };
            amountValue.SetBinding(Label.TextProperty, "WithdrawalRequest.RequestedWithdrawal.Amount", stringFormat: "{0:N0}");
            amountRow.Children.Add(amountValue);
            amountStack.Children.Add(amountRow);
            details.Children.Add(amountStack);

            var detailsFrame = new Frame
            {
                HasShadow = false,
                CornerRadius = 5,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Start,
                HeightRequest = 300,
                BorderColor = (Color)resources["TertiaryLight"],
                Content = details
            };
            Grid.SetRow(detailsFrame, 0);
            layout.Children.Add(detailsFrame);

            // Earlier withdrawals
            listView = new ListView
            {
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                Header = "",
                HeaderTemplate = CreateListHeaderTemplate(),
                ItemTemplate = new DataTemplate(new WithdrawalItemTemplate { parentValues = new object[] { this } }.LoadDataTemplate)
            };
            Grid.SetRow(listView, 1);
            listView.SetBinding(ListView.ItemsSourceProperty, "WithdrawalRequest.Investment.Withdrawals");
            layout.Children.Add(listView);

            // Payment options
            var paymentGrid = new Grid
            {
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star }
                },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            paymentGrid.Children.Add(CreatePaymentOption(resources, 0, "GPay"));
            paymentGrid.Children.Add(CreatePaymentOption(resources, 1, "Cheque"));
            paymentGrid.Children.Add(CreatePaymentOption(resources, 2, "Cash"));
            paymentGrid.Children.Add(CreatePaymentOption(resources, 3, "NEFT"));

            var paymentFrame = new Frame
            {
                Style = (Style)resources["FrameStyle"],
                Content = paymentGrid
            };
            Grid.SetRow(paymentFrame, 2);
            layout.Children.Add(paymentFrame);

            // Payment reference
            var referenceEntry = new CustomEntry
            {
                WidthRequest = 170,
                Style = (Style)resources["TextEntryStyle"],
                Placeholder = "enter reference"
            };
            referenceEntry.SetBinding(Entry.TextProperty, "Reference");

            var referenceFrame = new Frame
            {
                Style = (Style)resources["FrameStyle"],
                Content = referenceEntry
            };
            Grid.SetRow(referenceFrame, 3);
            layout.Children.Add(referenceFrame);

            // Actions
            var actions = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 8, 0, 8)
            };
            Grid.SetRow(actions, 4);

            var approveButton = new Button
            {
                Text = "Approve",
                Style = (Style)resources["SaveButtonStyle"],
                WidthRequest = 175
            };
            approveButton.SetBinding(Button.CommandProperty, "ApproveCommand");
            approveButton.SetBinding(VisualElement.IsEnabledProperty, "AgreeTerms");
            actions.Children.Add(approveButton);

            var rejectButton = new Button
            {
                Text = "Reject",
                Style = (Style)resources["CancelButtonStyle"],
                WidthRequest = 175
            };
            rejectButton.SetBinding(Button.CommandProperty, "RejectCommand");
            actions.Children.Add(rejectButton);

            layout.Children.Add(actions);

            Content = layout;
        }

        static ImageSource PlatformIcon(string file)
        {
            // Icons are returned only on Android and UWP, so on other platforms these toolbar
            // items get no icon.
            if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.UWP)
            {
                return file;
            }
            return null;
        }

        static StackLayout CreateDetail(ResourceDictionary resources, int row, int column, string caption, string path, string format, bool expandValue)
        {
            var stack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            Grid.SetRow(stack, row);
            Grid.SetColumn(stack, column);

            stack.Children.Add(new Label { Text = caption, Style = (Style)resources["ProfileLabelStyle"] });

            var value = new Label { Style = (Style)resources["ProfileValueStyle"] };
            // A null format leaves the text as is, while "{0:N0}" shows 12345.6 as "12,346" under
            // comma grouping.
            value.SetBinding(Label.TextProperty, path, stringFormat: format);
            if (expandValue)
            {
                value.HorizontalOptions = LayoutOptions.StartAndExpand;
            }
            stack.Children.Add(value);

            return stack;
        }

        static RadioButton CreatePaymentOption(ResourceDictionary resources, int column, string option)
        {
            var radio = new RadioButton
            {
                Content = option,
                TextColor = (Color)resources["PrimaryDark"],
                GroupName = "PaymentOption",
                Value = option
            };
            Grid.SetRow(radio, 0);
            Grid.SetColumn(radio, column);
            radio.CheckedChanged += (s, e) =>
            {
                // CheckedChanged also fires for the button being unchecked, so the command runs
                // once per choice. If the context is not that view model, nothing is sent.
                if (e.Value)
                    (radio.BindingContext as ViewModels.Admin.AdminApproveWithdrawalVM)?.SelectPaymentCommand.Execute(option);
            };
            return radio;
        }
    }
}
