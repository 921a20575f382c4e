/*
 * Builds, in code, the list row for one withdrawal: a cell holding a white frame around a
 * four-column grid that shows the amount with an icon, the mode, the status and the updated date.
 * The labels bind by property name to whatever item the cell is given. Styles, fonts and the
 * converter come from FindResource. It searches parentValues in array order, then the current
 * application, and throws if the key is found nowhere.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace ObvaTia.Views.Admin {
    public partial class AdminApproveWithdrawal : ContentPage {
		private sealed class WithdrawalItemTemplate {
			/// <summary>
			/// Searched front to back, so an earlier entry's resource shadows a later one with the
			/// same key; when null, only application resources are consulted.
			/// </summary>
			internal object[] parentValues;

			/// <summary>
			/// Each call builds a new, independent view tree, so each row gets its own cell.
			/// </summary>
			internal object LoadDataTemplate() {
				var cell = new ViewCell();
				var frame = new Frame {
					BackgroundColor = Color.White,
					BorderColor = new Color(0.9411764740943909, 0.9411764740943909, 0.9411764740943909, 1),
					Padding = new Thickness(5),
					Margin = new Thickness(0),
					HasShadow = false
				};
				var grid = new Grid {
					HeightRequest = 30D,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.Start
				};
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				// The fixed 80-unit date column is taken first and the three star columns share
				// the rest equally; for example, 380 units of width leaves 100 for each.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

				var amountLayout = new StackLayout {
					Orientation = StackOrientation.Horizontal,
					HorizontalOptions = LayoutOptions.Center
				};
				Grid.SetColumn(amountLayout, 0);

				var currencyIcon = new Label();
				currencyIcon.Style = (Style)FindResource("ListItemStyle");
				currencyIcon.Text = "\uF156";
				currencyIcon.FontFamily = (string)FindResource("FontAwesomeSolid");
				amountLayout.Children.Add(currencyIcon);

				var amountLabel = new Label();
				amountLabel.Style = (Style)FindResource("ListItemStyle");
				// N2 gives two decimals with group separators, so 1234.5 shows as 1,234.50 in a
				// culture using commas.
				amountLabel.SetBinding(Label.TextProperty, new Binding("Amount", stringFormat: "{0:N2}"));
				amountLabel.FontAttributes = FontAttributes.Bold;
				amountLayout.Children.Add(amountLabel);
				grid.Children.Add(amountLayout);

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

				var updatedLabel = new Label();
				Grid.SetColumn(updatedLabel, 3);
				updatedLabel.Style = (Style)FindResource("ListItemStyle");
				var converter = (IValueConverter)FindResource("UtcToLocalConverter");
				// The converter runs before the string format, so the converted value is what gets
				// shown as day, abbreviated month and four-digit year.
				updatedLabel.SetBinding(Label.TextProperty, new Binding("UpdatedOn", converter: converter, stringFormat: "{0:dd-MMM-yyyy}"));
				grid.Children.Add(updatedLabel);

				frame.Content = grid;
				cell.View = frame;
				return cell;
			}

			private object FindResource(string key) {
				if (parentValues != null) {
					foreach (var parent in parentValues) {
						// Returns on the first match, even if a later parent also defines the key.
						if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
							return value;
						if (parent is Application app && app.Resources != null && app.Resources.TryGetValue(key, out var appValue))
							return appValue;
					}
				}
				if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var currentValue))
					return currentValue;
				// Throwing here means a missing key fails loudly rather than giving the casts
				// above a null.
				throw new KeyNotFoundException("StaticResource not found for key " + key);
			}
		}
    }
}
