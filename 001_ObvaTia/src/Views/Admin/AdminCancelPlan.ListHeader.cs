/*
 * Builds the header row shown above a list on the cancel-plan admin page. CreateListHeaderTemplate
 * returns a DataTemplate that lays out four titled columns in a 30-unit-high grid inside a white,
 * shadowless frame, and calls CreateHeaderLabel once per column to make each styled, positioned
 * label.
 */
namespace ObvaTia.Views.Admin
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class AdminCancelPlan : ContentPage
    {
        private DataTemplate CreateListHeaderTemplate()
        {
            // The factory runs on every instantiation, so each header gets its own grid and labels
            // instead of sharing one view.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    HeightRequest = 30,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.Start
                };
                // Three star columns split the width left after the fixed 80-unit Date column
                // equally.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });

                grid.Children.Add(CreateHeaderLabel("Amount", 0));
                grid.Children.Add(CreateHeaderLabel("Mode", 1));
                grid.Children.Add(CreateHeaderLabel("Status", 2));
                grid.Children.Add(CreateHeaderLabel("Date", 3));

                var frame = new Frame
                {
                    BackgroundColor = Color.White,
                    BorderColor = Color.FromRgb(240, 240, 240),
                    Padding = new Thickness(4),
                    Margin = new Thickness(0, 0, 0, 0),
                    HasShadow = false,
                    Content = grid
                };

                return new ContentView { Content = frame };
            });
        }

        private static Label CreateHeaderLabel(string text, int column)
        {
            var label = new Label { Text = text };
            // A dynamic resource is resolved at runtime and follows later replacements of
            // "ListHeaderStyle".
            label.SetDynamicResource(VisualElement.StyleProperty, "ListHeaderStyle");
            // The index must fall within the four columns defined above, 0 through 3.
            Grid.SetColumn(label, column);
            return label;
        }
    }
}
