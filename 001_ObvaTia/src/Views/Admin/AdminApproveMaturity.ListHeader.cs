/*
 * Builds, in code, the header row for this page's list: four styled labels in a four-column grid,
 * inside a borderless white frame wrapped in a ContentView. Each label's style is looked up by
 * key, first in the page's resources, then in the application's, and otherwise left unset.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ObvaTia.Views.Admin
{
    public partial class AdminApproveMaturity : ContentPage
    {
        private DataTemplate CreateListHeaderTemplate()
        {
            // The factory runs each time the template is instantiated, so every header gets its
            // own fresh views.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    HeightRequest = 30d,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // The three star columns share what is left after the fixed 80-unit column, so a
                // 380-wide grid gives each of them 100.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80d) });

                grid.Children.Add(CreateHeaderLabel("Amount", 0));
                grid.Children.Add(CreateHeaderLabel("Mode", 1));
                grid.Children.Add(CreateHeaderLabel("Status", 2));
                grid.Children.Add(CreateHeaderLabel("Date", 3));

                var frame = new Frame
                {
                    BackgroundColor = Color.White,
                    BorderColor = Color.FromRgb(240, 240, 240),
                    Padding = new Thickness(4d),
                    Margin = new Thickness(0d, 0d, 0d, 0d),
                    HasShadow = false,
                    Content = grid
                };

                return new ContentView { Content = frame };
            });
        }

        private Label CreateHeaderLabel(string text, int column)
        {
            var label = new Label();
            Grid.SetColumn(label, column);
            label.Style = GetListHeaderStyle();
            label.Text = text;
            return label;
        }

        private Style GetListHeaderStyle()
        {
            object value;
            // Page resources win. A non-Style value under this key returns null through the cast
            // instead of falling through to the application.
            if (Resources != null && Resources.TryGetValue("ListHeaderStyle", out value))
                return value as Style;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue("ListHeaderStyle", out value))
                return value as Style;
            // A null style leaves the label with default styling.
            return null;
        }
    }
}
