// Stand-in for the phone: launches the app's MainLauncher activity, shows its screen as text and operates it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace StandIn
{
    public sealed class DeviceDriver
    {
        static readonly MethodInfo _nameOf = typeof(NameScope).GetMethod("NameOf", BindingFlags.Instance | BindingFlags.NonPublic);
        int _eventsSeen;

        /// <summary>Launches the [Activity(MainLauncher = true)] class of ObvaTia.Droid and waits until the app is idle.</summary>
        public DeviceDriver()
        {
            lock (Phone.Events)
            {
                _eventsSeen = Phone.Events.Count;
            }
            lock (FormsScreen.Alerts)
            {
                FormsScreen.Alerts.Clear();
            }
            var launcher = Assembly.Load("ObvaTia.Droid").GetTypes().Single(t =>
                t.GetCustomAttribute<Android.App.ActivityAttribute>()?.MainLauncher == true);
            MainLooper.Post(() => Activity = Android.App.Activity.Launch(launcher));
            Screen = Finish(null);
        }

        /// <summary>How long a command may keep the app busy before the screen is shown anyway.</summary>
        public static TimeSpan IdleTimeout { get; set; } = TimeSpan.FromSeconds(30);

        public Android.App.Activity Activity { get; private set; }

        public Application Application => Application.Current;

        /// <summary>The page on top of the screen.</summary>
        public Page CurrentPage => FormsScreen.CurrentPage;

        /// <summary>The last screen shown, as text.</summary>
        public string Screen { get; private set; }

        /// <summary>True after `quit`.</summary>
        public bool Quit { get; private set; }

        /// <summary>Operates the phone with one input line and returns the screen once the app is idle.</summary>
        public string Send(string line)
        {
            line = (line ?? string.Empty).Trim();
            var verb = line.Split(' ')[0].ToLowerInvariant();
            var rest = line.Substring(verb.Length).Trim();
            string error = null;
            switch (verb)
            {
                case "":
                case "screen":
                    break;
                case "quit":
                    Quit = true;
                    break;
                case "photo":
                    Phone.PhotoPath = System.IO.Path.GetFullPath(rest);
                    break;
                case "back":
                    error = OnMain(Back);
                    break;
                case "tap":
                case "type":
                case "pick":
                case "date":
                    error = OnMain(() => Operate(verb, rest));
                    break;
                default:
                    error = "unknown command: " + line;
                    break;
            }
            Screen = Finish(error);
            return Screen;
        }

        string Finish(string error)
        {
            var idle = MainLooper.WaitIdle(IdleTimeout);
            var text = OnMain(Render);
            lock (Phone.Events)
            {
                text += string.Concat(Phone.Events.Skip(_eventsSeen).Select(e => "event: " + string.Join("\n  ", e.Split('\n').Take(4)) + "\n"));
                _eventsSeen = Phone.Events.Count;
            }
            return (error == null ? "" : "! " + error + "\n") + (idle ? "" : "! the app is still busy\n") + text;
        }

        // Runs on the UI thread as a real touch would; when that thread stays blocked past the
        // idle timeout, the device acts from its own thread.
        static T OnMain<T>(Func<T> func)
        {
            var result = default(T);
            var done = new ManualResetEventSlim();
            var taken = 0;
            MainLooper.Post(() =>
            {
                if (Interlocked.Exchange(ref taken, 1) == 0)
                {
                    try
                    {
                        result = func();
                    }
                    finally
                    {
                        done.Set();
                    }
                }
            });
            var start = DateTime.UtcNow;
            while (!done.Wait(100))
            {
                var waited = DateTime.UtcNow - start;
                if (waited > IdleTimeout)
                {
                    // Either the UI thread never got to it, or it runs it and is stuck there.
                    return Interlocked.Exchange(ref taken, 1) == 0 ? func() : result;
                }
            }
            return result;
        }

        string Back()
        {
            var alert = FormsScreen.Alerts.LastOrDefault();
            if (alert != null)
            {
                FormsScreen.Answer(alert, false);
            }
            else if (!Activity.IsFinishing)
            {
                Activity.OnBackPressed();
            }
            return null;
        }

        string Operate(string verb, string rest)
        {
            var widgets = Collect();
            var nth = 1;
            var hash = rest.LastIndexOf(" #", StringComparison.Ordinal);
            if (hash > 0 && int.TryParse(rest.Substring(hash + 2), out nth))
            {
                rest = rest.Substring(0, hash).Trim();
            }
            if (verb == "tap")
            {
                var target = widgets.Where(w => w.Tap != null && w.TapTexts.Any(t => Same(t, rest))).Skip(nth - 1).FirstOrDefault();
                if (target == null)
                {
                    return "nothing to tap: " + rest;
                }
                if (target.Element is VisualElement v && !v.IsEnabled)
                {
                    return "disabled: " + rest;
                }
                target.Tap();
                return null;
            }
            // The field is the longest x:Name, placeholder or title that starts the rest of the line.
            var match = widgets.Where(w => w.Set != null)
                .SelectMany(w => w.Names.Where(n => !string.IsNullOrEmpty(n) && Kind(w) == verb
                    && (Same(rest, n) || rest.StartsWith(n + " ", StringComparison.OrdinalIgnoreCase))).Select(n => (w, n)))
                .OrderByDescending(p => p.n.Length).Skip(nth - 1).FirstOrDefault();
            if (match.w == null)
            {
                return "no " + verb + " field: " + rest;
            }
            return match.w.Set(rest.Substring(Math.Min(rest.Length, match.n.Length + 1)));
        }

        static string Kind(Widget w) => w.Element is DatePicker ? "date" : w.Element is Picker ? "pick" : "type";

        static bool Same(string a, string b) => string.Equals(Clean(a).Trim(), Clean(b).Trim(), StringComparison.OrdinalIgnoreCase);

        // Icon-font glyphs (private use area) carry no readable text.
        static string Clean(string text) => new string((text ?? string.Empty).Where(c => c < '\uE000' || c > '\uF8FF').ToArray()).Trim();

        sealed class Widget
        {
            public string Line;
            public Element Element;
            public string[] Names = new string[0];
            public List<string> TapTexts = new List<string>();
            public Action Tap;
            public Func<string, string> Set;
        }

        string Render()
        {
            var page = FormsScreen.CurrentPage;
            if (page == null || Activity?.IsFinishing == true)
            {
                return "== (the app is closed) ==\n";
            }
            var title = page.Title;
            if (string.IsNullOrEmpty(title) && NavigationPage.GetTitleView(page) is View titleView)
            {
                title = string.Join(" ", Texts(titleView));
            }
            var lines = new List<string> { "== " + page.GetType().Name + (string.IsNullOrEmpty(title) ? "" : ": " + title) + " ==" };
            var widgets = Collect();
            var toolbar = widgets.Where(w => w.Element is ToolbarItem).Select(w => w.Line).ToList();
            if (toolbar.Count > 0)
            {
                lines.Add("toolbar: " + string.Join(" ", toolbar));
            }
            var tabs = widgets.Where(w => w.Element is Page).Select(w => w.Line).ToList();
            if (tabs.Count > 0)
            {
                lines.Add("tabs: " + string.Join(" ", tabs));
            }
            lines.AddRange(widgets.Where(w => !(w.Element is ToolbarItem || w.Element is Page) && w.Line != null).Select(w => w.Line));
            return string.Concat(lines.Select(l => l + "\n"));
        }

        List<Widget> Collect()
        {
            var widgets = new List<Widget>();
            foreach (var p in FormsScreen.VisiblePages)
            {
                foreach (var item in p.ToolbarItems)
                {
                    var icon = (item.IconImageSource as FileImageSource)?.File;
                    var w = Add(widgets, item, "[" + item.Text + (icon == null ? "" : " " + icon) + "]", () => ((IMenuItemController)item).Activate(), item.Text, icon, icon == null ? null : System.IO.Path.GetFileNameWithoutExtension(icon));
                }
                if (p is TabbedPage tabbed)
                {
                    foreach (var tab in tabbed.Children)
                    {
                        Add(widgets, tab, "[" + tab.Title + "]" + (tab == tabbed.CurrentPage ? "*" : ""), () => tabbed.CurrentPage = tab, tab.Title);
                    }
                }
            }
            if (FormsScreen.CurrentPage is ContentPage content && content.Content != null)
            {
                Walk(content.Content, widgets, false);
            }
            foreach (var alert in FormsScreen.Alerts.ToList())
            {
                var buttons = new[] { alert.Accept, alert.Cancel }.Where(b => b != null).Select(b => "[" + b + "]");
                widgets.Add(new Widget { Line = "alert: " + alert.Title + ": " + alert.Message + " " + string.Join(" ", buttons) });
            }
            // The newest alert is on top and takes the taps first.
            foreach (var alert in FormsScreen.Alerts.AsEnumerable().Reverse().Take(1))
            {
                if (alert.Accept != null)
                {
                    widgets.Insert(0, new Widget { TapTexts = { alert.Accept }, Tap = () => FormsScreen.Answer(alert, true) });
                }
                widgets.Insert(0, new Widget { TapTexts = { alert.Cancel }, Tap = () => FormsScreen.Answer(alert, false) });
            }
            return widgets;
        }

        static Widget Add(List<Widget> widgets, Element element, string line, Action tap, params string[] tapTexts)
        {
            var w = new Widget { Element = element, Line = line, Tap = tap };
            w.TapTexts.AddRange(tapTexts.Where(t => !string.IsNullOrEmpty(t)));
            widgets.Add(w);
            return w;
        }

        // Adds the visible controls under element, in screen order; labels inside a tappable view
        // are shown as that view's text.
        void Walk(Element element, List<Widget> widgets, bool inTappable)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            var name = NameOf(element);
            var start = widgets.Count;
            var taps = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList() ?? new List<TapGestureRecognizer>();
            switch (element)
            {
                case Label label:
                    var text = Clean(label.FormattedText?.ToString() ?? label.Text);
                    if (text.Length > 0 && !inTappable)
                    {
                        Add(widgets, label, "label: " + text, null, text);
                    }
                    break;
                case Entry entry:
                    // Typing sets the entry's whole Text in one assignment, so the app sees a
                    // single text change, unlike a real phone, where each keystroke changes the
                    // text in turn.
                    widgets.Add(new Widget { Element = entry, Names = new[] { name, entry.Placeholder }, Line = "entry" + Named(name) + " \"" + entry.Placeholder + "\": " + Masked(entry.Text, entry.IsPassword), Set = t => { entry.Text = t; return null; } });
                    break;
                case Editor editor:
                    widgets.Add(new Widget { Element = editor, Names = new[] { name, editor.Placeholder }, Line = "editor" + Named(name) + " \"" + editor.Placeholder + "\": " + editor.Text, Set = t => { editor.Text = t; return null; } });
                    break;
                case Picker picker:
                    widgets.Add(new Widget { Element = picker, Names = new[] { name, picker.Title }, Line = "picker" + Named(name) + " \"" + picker.Title + "\": " + (picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : "") + " (" + string.Join(" | ", picker.Items) + ")", Set = t => Pick(picker, t) });
                    break;
                case DatePicker date:
                    // The date is set on the picker directly and no calendar dialog opens, unlike
                    // a real phone, where tapping a date picker shows that dialog first.
                    widgets.Add(new Widget { Element = date, Names = new[] { name }, Line = "date" + Named(name) + ": " + date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), Set = t => SetDate(date, t) });
                    break;
                case Button button:
                    Add(widgets, button, "button: [" + button.Text + "]" + (button.IsEnabled ? "" : " (disabled)"), () => ((IButtonController)button).SendClicked(), button.Text);
                    return;
                case RadioButton radio:
                    var content = radio.ContentAsString();
                    Add(widgets, radio, "radio: (" + (radio.IsChecked ? "x" : " ") + ") " + content, () => radio.IsChecked = true, content);
                    return;
                case CheckBox check:
                    // A check box is known by the label beside it.
                    var siblings = check.Parent?.LogicalChildren.ToList() ?? new List<Element>();
                    var beside = siblings.Skip(siblings.IndexOf(check) + 1).Concat(siblings.Take(siblings.IndexOf(check)).Reverse()).OfType<Label>().FirstOrDefault();
                    Add(widgets, check, "check" + Named(name) + ": [" + (check.IsChecked ? "x" : " ") + "] " + Clean(beside?.Text), () => check.IsChecked = !check.IsChecked, name, check.AutomationId, Clean(beside?.Text));
                    return;
                case Image image:
                    var source = (image.Source as FileImageSource)?.File ?? (image.Source as UriImageSource)?.Uri?.ToString() ?? (image.Source as StreamImageSource != null ? "(stream)" : null);
                    if (source != null && !inTappable)
                    {
                        Add(widgets, image, "image: " + source, null, source);
                    }
                    break;
                case WebView web:
                    Add(widgets, web, "web: " + ((web.Source as UrlWebViewSource)?.Url ?? (web.Source is HtmlWebViewSource ? "(html)" : "")), null);
                    return;
                case ListView list:
                    AddRows(list, widgets);
                    return;
                case CollectionView collection:
                    AddItems(collection, widgets);
                    return;
            }
            if (taps.Count > 0)
            {
                widgets.RemoveRange(start, widgets.Count - start);
                var texts = Texts(element).ToList();
                Add(widgets, element, "tappable: [" + string.Join(" ", texts) + "]", () => taps.ForEach(t => t.SendTapped((View)element)), texts.Append(string.Join(" ", texts)).ToArray());
                inTappable = true;
            }
            foreach (var child in element.LogicalChildren)
            {
                Walk(child, widgets, inTappable);
            }
        }

        // The texts shown inside a view: its labels, and the file names of its images.
        static IEnumerable<string> Texts(Element element)
        {
            if (element is VisualElement v && !v.IsVisible)
            {
                yield break;
            }
            if (element is Label label && Clean(label.FormattedText?.ToString() ?? label.Text).Length > 0)
            {
                yield return Clean(label.FormattedText?.ToString() ?? label.Text);
            }
            if (element is Image image && image.Source is FileImageSource file)
            {
                yield return file.File;
            }
            foreach (var text in element.LogicalChildren.SelectMany(Texts))
            {
                yield return text;
            }
        }

        void AddRows(ListView list, List<Widget> widgets)
        {
            if (list.HeaderElement is View header)
            {
                widgets.Add(new Widget { Element = header, Line = "header: " + string.Join(" | ", Texts(header)) });
            }
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            if (cells.Count == 0)
            {
                widgets.Add(new Widget { Element = list, Line = "list: (no rows)" });
            }
            for (var i = 0; i < cells.Count; i++)
            {
                var index = i;
                var cell = cells[i];
                var inner = new List<Widget>();
                var texts = new List<string>();
                if (cell is ViewCell viewCell && viewCell.View != null)
                {
                    Walk(viewCell.View, inner, false);
                    texts.AddRange(inner.Select(w => w.Line.Substring(w.Line.IndexOf(": ") + 2)));
                }
                else if (cell is TextCell textCell)
                {
                    texts.AddRange(new[] { textCell.Text, textCell.Detail }.Where(t => !string.IsNullOrEmpty(t)));
                }
                var line = string.Join(" | ", texts);
                var row = Add(widgets, cell, "row " + (i + 1) + ": " + line, () => list.NotifyRowTapped(index, cell), line, "row " + (i + 1));
                row.TapTexts.AddRange(inner.Where(w => w.Element is Label).Select(w => w.Line.Substring(7)));
                inner.ForEach(w => w.Line = null);
                widgets.AddRange(inner);
            }
        }

        void AddItems(CollectionView collection, List<Widget> widgets)
        {
            var n = 0;
            foreach (var item in collection.ItemsSource ?? new object[0])
            {
                var template = collection.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, collection) : collection.ItemTemplate;
                var view = template?.CreateContent() as View;
                var texts = new List<string>();
                if (view != null)
                {
                    view.BindingContext = item;
                    view.Parent = collection;
                    texts.AddRange(Texts(view));
                }
                else
                {
                    texts.Add(item?.ToString());
                }
                var line = string.Join(" | ", texts);
                Add(widgets, collection, "row " + ++n + ": " + line, () => collection.SelectedItem = item, line, "row " + n);
            }
        }

        static string Named(string name) => name == null ? "" : " " + name;

        static string Masked(string text, bool password) => password ? new string('*', (text ?? "").Length) : text;

        static string Pick(Picker picker, string item)
        {
            var index = picker.Items.ToList().FindIndex(i => Same(i, item));
            if (index < 0)
            {
                return "no item " + item + " in " + string.Join(" | ", picker.Items);
            }
            picker.SelectedIndex = index;
            return null;
        }

        static string SetDate(DatePicker picker, string text)
        {
            if (!DateTime.TryParseExact(text.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                return "not a date (yyyy-MM-dd): " + text;
            }
            picker.Date = date;
            return null;
        }

        // An element's x:Name (kept by the XAML name scope), or its StyleId.
        static string NameOf(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
            {
                if (NameScope.GetNameScope(e) is NameScope scope)
                {
                    var name = (string)_nameOf.Invoke(scope, new object[] { element });
                    if (name != null)
                    {
                        return name;
                    }
                }
            }
            return element.StyleId;
        }
    }
}
