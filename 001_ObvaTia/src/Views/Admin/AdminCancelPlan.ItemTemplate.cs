/*
 * Builds in code the row view for a withdrawal list: a white frame around a four-column grid that
 * binds each item's Amount, WithdrawalMode, Status and UpdatedOn. Styles, the font family and a
 * date converter are looked up by key, first in the elements held in parentValues and then in the
 * application's resources. A key found in neither place throws. parentValues has to be set before
 * LoadDataTemplate runs if resources defined on the page are to be found.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    public partial class AdminCancelPlan : ContentPage
    {
        private sealed class WithdrawalItemTemplate
        {
            /// <summary>
            /// Elements searched for resources, in array order, and the first match wins. When this
            /// is null, only application resources are searched.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Each call returns a new ViewCell with its own controls. Any of the resource lookups
            /// below can throw KeyNotFoundException, which aborts building the cell.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // The first three columns split the remaining width equally, and the fourth, which
                // holds the date, stays fixed at 80 units.
                Grid grid = new Grid
                {
                    HeightRequest = 30,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = GridLength.Star },
                        new ColumnDefinition { Width = new GridLength(80) }
                    }
                };

                StackLayout amountStack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center
                };
                // Only this stack is placed in column 0. The other labels set columns 1 to 3
                // explicitly.
                Grid.SetColumn(amountStack, 0);

                Label currencyIcon = new Label
                {
                    Style = (Style)FindResource("ListItemStyle"),
                    Text = "\uF156",
                    FontFamily = (string)FindResource("FontAwesomeSolid")
                };
                amountStack.Children.Add(currencyIcon);

                Label amountLabel = new Label
                {
                    Style = (Style)FindResource("ListItemStyle"),
                    FontAttributes = FontAttributes.Bold
                };
                // N2 shows two decimals with group separators, so 1234.5 becomes 1,234.50 in a
                // culture that groups with commas.
                amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", stringFormat: "{0:N2}"));
                amountStack.Children.Add(amountLabel);

                grid.Children.Add(amountStack);

                Label modeLabel = new Label
                {
                    Style = (Style)FindResource("ListItemStyle")
                };
                Grid.SetColumn(modeLabel, 1);
                modeLabel.SetBinding(Label.TextProperty, new Binding("WithdrawalMode"));
                grid.Children.Add(modeLabel);

                Label statusLabel = new Label
                {
                    Style = (Style)FindResource("ListItemStyle")
                };
                Grid.SetColumn(statusLabel, 2);
                statusLabel.SetBinding(Label.TextProperty, new Binding("Status"));
                grid.Children.Add(statusLabel);

                Label updatedOnLabel = new Label
                {
                    Style = (Style)FindResource("ListItemStyle")
                };
                Grid.SetColumn(updatedOnLabel, 3);
                // The converter runs before the string format is applied. The date is therefore
                // shown as day, abbreviated month name and four-digit year, all after conversion.
                updatedOnLabel.SetBinding(Label.TextProperty, new Binding(
                    "UpdatedOn",
                    converter: (IValueConverter)FindResource("UtcToLocalConverter"),
                    stringFormat: "{0:dd-MMM-yyyy}"));
                grid.Children.Add(updatedOnLabel);

                Frame frame = new Frame
                {
                    BackgroundColor = Color.White,
                    BorderColor = new Color(0.9411764740943909, 0.9411764740943909, 0.9411764740943909, 1),
                    Padding = new Thickness(5),
                    Margin = new Thickness(0),
                    HasShadow = false,
                    Content = grid
                };

                return new ViewCell
                {
                    View = frame
                };
            }

            private object FindResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (object parent in parentValues)
                    {
                        // Entries that are not VisualElement are skipped. A key defined on both a
                        // parent and the application resolves to the parent's value.
                        if (parent is VisualElement element
                            && element.Resources != null
                            && element.Resources.TryGetValue(key, out object value))
                        {
                            return value;
                        }
                    }
                }

                // Fallback used when no parent element defines the key, or when parentValues is
                // null.
                if (Application.Current != null
                    && Application.Current.Resources != null
                    && Application.Current.Resources.TryGetValue(key, out object appValue))
                {
                    return appValue;
                }

                // Thrown rather than returning null, because the callers cast the result directly
                // to Style, string or IValueConverter.
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }
        }
    }
}
