/*
 * Builds the cancel-plan page in code, binding details, withdrawals, inputs and buttons to the
 * binding context.
 */
using ObvaTia.CustomRenderer;
using ObvaTia.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    public partial class AdminCancelPlan : ContentPage
    {
        private ListView listView;

        private void InitializeComponent()
        {
            BackgroundColor = Color.White;

            var titleLabel = new Label
            {
                Text = "Cancel Plan",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.Black
            };
            NavigationPage.SetTitleView(this, titleLabel);

            bool showMenuIcons = Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.UWP;

            var profileItem = new ToolbarItem();
            profileItem.SetBinding(MenuItem.TextProperty, "ProfileName");
            ToolbarItems.Add(profileItem);

            var homeItem = new ToolbarItem { Text = "-" };
            homeItem.Clicked += OnHomeClicked;
            if (showMenuIcons)
                homeItem.IconImageSource = "homeMenu.png";
            ToolbarItems.Add(homeItem);

            var logoutItem = new ToolbarItem { Text = "-" };
            logoutItem.Clicked += OnLogoutClicked;
            if (showMenuIcons)
                logoutItem.IconImageSource = "signout.png";
            ToolbarItems.Add(logoutItem);

            var rootGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(12)
            };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });

            // Client and plan details
            var detailsFrame = new Frame
            {
                HasShadow = false,
                CornerRadius = 5,
                Padding = new Thickness(0),
                VerticalOptions = LayoutOptions.Start,
                BorderColor = GetResource<Color>("TertiaryLight")
            };
            Grid.SetRow(detailsFrame, 0);

            var detailsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Padding = new Thickness(12)
            };
            for (int i = 0; i < 4; i++)
                detailsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(35) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            StackLayout CreateDetailCell(int row, int column, string caption)
            {
                var cell = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Spacing = 0,
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                Grid.SetRow(cell, row);
                Grid.SetColumn(cell, column);
                cell.Children.Add(new Label { Text = caption, Style = GetResource<Style>("ProfileLabelStyle") });
                detailsGrid.Children.Add(cell);
                return cell;
            }

            Label CreateValueLabel(string path, string format, bool expand)
            {
                var valueLabel = new Label { Style = GetResource<Style>("ProfileValueStyle") };
                valueLabel.SetBinding(Label.TextProperty, new Binding(path, stringFormat: format));
                if (expand)
                    valueLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                return valueLabel;
            }

            CreateDetailCell(0, 0, "Client Name:")
                .Children.Add(CreateValueLabel("CancellationRequest.Client.Name", null, true));
            CreateDetailCell(0, 1, "Phone")
                .Children.Add(CreateValueLabel("CancellationRequest.Client.Phone", null, false));
            CreateDetailCell(1, 0, "Email")
                .Children.Add(CreateValueLabel("CancellationRequest.Client.Email", null, false));
            CreateDetailCell(1, 1, "Plan")
                .Children.Add(CreateValueLabel("CancellationRequest.Investment.Name", null, false));
            CreateDetailCell(2, 0, "Paid Deposits")
                .Children.Add(CreateValueLabel("CancellationRequest.Investment.PaidDeposits", "{0:N0}", true));
            CreateDetailCell(2, 1, "Pending Deposits")
                .Children.Add(CreateValueLabel("CancellationRequest.Investment.PendingDeposits", "{0:N0}", true));

            var depositCell = CreateDetailCell(3, 0, "Deposit Amount");
            var depositRow = new StackLayout { Orientation = StackOrientation.Horizontal };
            depositRow.Children.Add(new Label
            {
                Margin = new Thickness(0, 2, 0, 0),
                Style = GetResource<Style>("ProfileValueStyle"),
                Text = "\uF156",
                FontFamily = GetResource<string>("FontAwesomeSolid")
            });
            depositRow.Children.Add(CreateValueLabel("CancellationRequest.Investment.DepositAmount", "{0:N0}", false));
            depositCell.Children.Add(depositRow);

            detailsFrame.Content = detailsGrid;
            rootGrid.Children.Add(detailsFrame);

            // Withdrawals
            var withdrawalsLabel = new Label
            {
                Text = "Withdrawals:",
                TextColor = GetResource<Color>("Secondary"),
                FontSize = 12,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetRow(withdrawalsLabel, 1);
            rootGrid.Children.Add(withdrawalsLabel);

            listView = new ListView
            {
                SeparatorVisibility = SeparatorVisibility.None,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HasUnevenRows = true,
                Header = ""
            };
            Grid.SetRow(listView, 2);
            listView.SetBinding(ListView.ItemsSourceProperty, "CancellationRequest.Investment.Withdrawals");
            listView.HeaderTemplate = CreateListHeaderTemplate();
            listView.ItemTemplate = new DataTemplate(new WithdrawalItemTemplate { parentValues = new object[] { this } }.LoadDataTemplate);
            rootGrid.Children.Add(listView);

            // Settlement amount
            var amountFrame = new Frame { Style = GetResource<Style>("FrameStyle") };
            Grid.SetRow(amountFrame, 3);
            var amountEntry = new CustomEntry
            {
                Keyboard = Keyboard.Numeric,
                WidthRequest = 170,
                Style = GetResource<Style>("SmallTextEntryStyle"),
                Placeholder = "enter settlement amount"
            };
            amountEntry.SetBinding(Entry.TextProperty, "Amount");
            amountFrame.Content = amountEntry;
            rootGrid.Children.Add(amountFrame);

            // Payment option
            var paymentFrame = new Frame { Style = GetResource<Style>("FrameStyle") };
            Grid.SetRow(paymentFrame, 4);
            var paymentGrid = new Grid();
            paymentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            for (int i = 0; i < 4; i++)
                paymentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            string[] paymentOptions = { "GPay", "Cheque", "Cash", "NEFT" };
            for (int i = 0; i < paymentOptions.Length; i++)
            {
                var option = new RadioButton
                {
                    FontSize = 13,
                    Content = paymentOptions[i],
                    TextColor = GetResource<Color>("PrimaryDark"),
                    GroupName = "PaymentOption",
                    Value = paymentOptions[i]
                };
                option.CheckedChanged += (s, e) =>
                {
                    if (e.Value)
                        (BindingContext as ViewModels.Admin.AdminCancelPlanVM)?.SelectPaymentCommand.Execute(((RadioButton)s).Value);
                };
                Grid.SetRow(option, 0);
                Grid.SetColumn(option, i);
                paymentGrid.Children.Add(option);
            }
            paymentFrame.Content = paymentGrid;
            rootGrid.Children.Add(paymentFrame);

            // Reference
            var referenceFrame = new Frame { Style = GetResource<Style>("FrameStyle") };
            Grid.SetRow(referenceFrame, 5);
            var referenceEntry = new CustomEntry
            {
                WidthRequest = 170,
                Style = GetResource<Style>("SmallTextEntryStyle"),
                Placeholder = "enter reference"
            };
            referenceEntry.SetBinding(Entry.TextProperty, "Reference");
            referenceFrame.Content = referenceEntry;
            rootGrid.Children.Add(referenceFrame);

            // Actions
            var buttonsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, 8, 0, 8)
            };
            Grid.SetRow(buttonsLayout, 6);

            var payButton = new Button
            {
                Text = "Pay",
                Style = GetResource<Style>("SaveButtonStyle"),
                WidthRequest = 175
            };
            payButton.SetBinding(Button.CommandProperty, "ApproveCommand");
            payButton.SetBinding(IsEnabledProperty, "AgreeTerms");
            buttonsLayout.Children.Add(payButton);

            var backButton = new Button
            {
                Text = "Back",
                Style = GetResource<Style>("CancelButtonStyle"),
                WidthRequest = 175
            };
            backButton.SetBinding(Button.CommandProperty, "BackCommand");
            buttonsLayout.Children.Add(backButton);

            rootGrid.Children.Add(buttonsLayout);

            Content = rootGrid;
        }

        private static T GetResource<T>(string key)
        {
            // Throws on a missing key or a mismatched type.
            return (T)Application.Current.Resources[key];
        }
    }
}
