/*
 * Builds the row layout for a list of withdrawal entries in code. Each call to LoadDataTemplate
 * creates a new ViewCell holding a framed four-column grid whose labels bind to Amount,
 * WithdrawalMode, Status and UpdatedOn on the row's binding context. Styles, the icon font and the
 * date converter are looked up by key through FindResource. It searches the elements in
 * parentValues first and then the application's resources, so parentValues must be set before
 * loading if element-level resources should win.
 */
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    public partial class AdminApproveMaturity
    {
        private sealed class WithdrawalItemTemplate
        {
            /// <summary>
            /// Elements whose resource dictionaries are searched, in array order, before
            /// application resources; when null, lookup goes straight to the application level.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Returns a freshly built cell on every call, so rows never share view instances.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();

                var frame = new Frame
                {
                    BackgroundColor = Color.White,
                    BorderColor = new Color(0.9411764740943909, 0.9411764740943909, 0.9411764740943909, 1d),
                    Padding = new Thickness(5d),
                    Margin = new Thickness(0d),
                    HasShadow = false
                };

                var grid = new Grid
                {
                    HeightRequest = 30d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                // The three star columns split equally whatever width the fixed 80-unit column
                // leaves; for example, a 380-wide grid gives each 100.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

                var amountStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(amountStack, 0);

                var currencyIcon = new Label();
                // A missing key makes FindResource return null, and the cast then yields a null
                // Style rather than throwing; the font and converter lookups below behave the same
                // way.
                currencyIcon.Style = (Style)FindResource("ListItemStyle");
                currencyIcon.Text = "\uF156";
                currencyIcon.FontFamily = (string)FindResource("FontAwesomeSolid");
                amountStack.Children.Add(currencyIcon);

                var amountLabel = new Label();
                amountLabel.Style = (Style)FindResource("ListItemStyle");
                // N2 shows two decimals with group separators, so 1234.5 becomes 1,234.50 under an
                // en-US culture.
                amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", stringFormat: "{0:N2}"));
                amountLabel.FontAttributes = FontAttributes.Bold;
                amountStack.Children.Add(amountLabel);

                grid.Children.Add(amountStack);

                var modeLabel = new Label();
                Grid.SetColumn(modeLabel, 1);
                modeLabel.Style = (Style)FindResource("ListItemStyle");
                modeLabel.SetBinding(Label.TextProperty, new Binding("WithdrawalMode"));
                grid.Children.Add(modeLabel);

                var statusLabel = new Label();
                Grid.SetColumn(statusLabel, 2);
                statusLabel.Style = (Style)FindResource("ListItemStyle");
                statusLabel.SetBinding(Label.TextProperty, new Binding("Status"));
                grid.Children.Add(statusLabel);

                var updatedOnLabel = new Label();
                Grid.SetColumn(updatedOnLabel, 3);
                updatedOnLabel.Style = (Style)FindResource("ListItemStyle");
                // The converter's result is what the format string receives, so it must produce a
                // date value for the day, abbreviated month and four-digit year pattern to apply.
                updatedOnLabel.SetBinding(Label.TextProperty, new Binding(
                    "UpdatedOn",
                    converter: (IValueConverter)FindResource("UtcToLocalConverter"),
                    stringFormat: "{0:dd-MMM-yyyy}"));
                grid.Children.Add(updatedOnLabel);

                frame.Content = grid;
                cell.View = frame;
                return cell;
            }

            /// <summary>
            /// The first match wins, so an earlier element in parentValues overrides later ones and
            /// the application dictionary; entries that are not VisualElements are skipped by
            /// OfType.
            /// </summary>
            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (var element in parentValues.OfType<VisualElement>())
                    {
                        if (element.Resources != null && element.Resources.TryGetValue(key, out var value))
                            return value;
                    }
                }

                if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;

                // Reached when no dictionary holds the key, including when there is no current
                // Application.
                return null;
            }
        }
    }
}
