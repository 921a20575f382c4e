/*
 * Builds the header row for the withdrawal list as a DataTemplate whose factory creates four
 * labels, places them in a four-column grid and wraps that grid in a bordered frame inside a
 * ContentView. Each label's style is looked up by key, first in the page's resources and then in
 * the application's.
 */
using Xamarin.Forms;

namespace ObvaTia.Views.Admin
{
	public partial class AdminApproveWithdrawal : ContentPage
	{
		private DataTemplate CreateListHeaderTemplate ()
		{
			// The factory runs each time the template is used, so each header gets its own new
			// views.
			return new DataTemplate (() => {
				Label amountLabel = CreateHeaderLabel ("Amount", 0);
				Label modeLabel = CreateHeaderLabel ("Mode", 1);
				Label statusLabel = CreateHeaderLabel ("Status", 2);
				Label dateLabel = CreateHeaderLabel ("Date", 3);

				Grid headerGrid = new Grid {
					HeightRequest = 30,
					HorizontalOptions = LayoutOptions.FillAndExpand,
					VerticalOptions = LayoutOptions.Start,
					ColumnDefinitions = {
						new ColumnDefinition {
							// Three equal star columns split the width left after the fixed
							// 80-unit date column; on a 380-wide grid each gets 100.
							Width = GridLength.Star
						},
						new ColumnDefinition {
							Width = GridLength.Star
						},
						new ColumnDefinition {
							Width = GridLength.Star
						},
						new ColumnDefinition {
							Width = new GridLength (80)
						}
					}
				};
				headerGrid.Children.Add (amountLabel);
				headerGrid.Children.Add (modeLabel);
				headerGrid.Children.Add (statusLabel);
				headerGrid.Children.Add (dateLabel);

				Frame headerFrame = new Frame {
					BackgroundColor = Color.White,
					BorderColor = new Color (0.9411764740943909, 0.9411764740943909, 0.9411764740943909, 1),
					Padding = new Thickness (4),
					Margin = new Thickness (0, 0, 0, 0),
					HasShadow = false,
					Content = headerGrid
				};

				return new ContentView {
					Content = headerFrame
				};
			});
		}

		private Label CreateHeaderLabel (string text, int column)
		{
			Label label = new Label {
				Style = GetListHeaderStyle (),
				Text = text
			};
			// The column index is set on the label here, so the Children.Add calls need no
			// position.
			Grid.SetColumn (label, column);
			return label;
		}

		/// <summary>
		/// Returns null when neither resource set holds the key or the value is not a Style,
		/// leaving the labels with default styling.
		/// </summary>
		private Style GetListHeaderStyle ()
		{
			object style;
			if (Resources != null && Resources.TryGetValue ("ListHeaderStyle", out style))
				return style as Style;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue ("ListHeaderStyle", out style))
				return style as Style;
			return null;
		}
	}
}
