// Stand-in for the Android screen under Xamarin.Forms: which pages are visible, the open alerts and the renderers made.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Android.Content;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace StandIn
{
    public static class FormsScreen
    {
        static readonly object _subscriber = new object();
        static readonly HashSet<Page> _hooked = new HashSet<Page>();
        static readonly ConditionalWeakTable<Element, IVisualElementRenderer> _renderers = new ConditionalWeakTable<Element, IVisualElementRenderer>();
        static List<Page> _visible = new List<Page>();
        static Application _application;
        static Context _context;
        static bool _refreshPosted;

        static FormsScreen()
        {
            // Alerts stay in a list until Answer sets their result, unlike Xamarin.Forms on
            // Android, which shows each one as a dialog.
            MessagingCenter.Subscribe<Page, AlertArguments>(_subscriber, "Xamarin.SendAlert", (page, alert) =>
            {
                lock (Alerts)
                {
                    Alerts.Add(alert);
                }
            });
            MainLooper.AlertsOpen = () =>
            {
                lock (Alerts)
                {
                    return Alerts.Count;
                }
            };
        }

        /// <summary>The open alerts, the newest (topmost) last.</summary>
        public static List<AlertArguments> Alerts { get; } = new List<AlertArguments>();

        /// <summary>The visible pages, from the MainPage down to the page on top.</summary>
        public static IReadOnlyList<Page> VisiblePages => _visible;

        public static Page CurrentPage => _visible.LastOrDefault();

        public static IVisualElementRenderer GetRenderer(VisualElement element) => _renderers.TryGetValue(element, out var renderer) ? renderer : null;

        /// <summary>The user's answer to an alert: its accept button (true) or its cancel button (false).</summary>
        public static void Answer(AlertArguments alert, bool accept)
        {
            lock (Alerts)
            {
                Alerts.Remove(alert);
            }
            alert.SetResult(accept);
        }

        internal static void Show(Context context, Application application)
        {
            lock (Alerts)
            {
                Alerts.Clear();
            }
            _context = context;
            _application = application;
            _visible = new List<Page>();
            application.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                {
                    RequestRefresh();
                }
            };
            RequestRefresh();
            MainLooper.Post(application.SendStart);
        }

        static void RequestRefresh()
        {
            if (!_refreshPosted)
            {
                _refreshPosted = true;
                MainLooper.Post(Refresh);
            }
        }

        // Pages that left the screen get Disappearing (top first); pages that came on it are
        // platform-enabled, get their renderers and then Appearing.
        static void Refresh()
        {
            _refreshPosted = false;
            var next = new List<Page>();
            for (var page = _application.MainPage; page != null; page = (page as IPageContainer<Page>)?.CurrentPage)
            {
                next.Add(page);
            }
            var old = _visible;
            _visible = next;
            foreach (var page in Enumerable.Reverse(old).Where(p => !next.Contains(p)))
            {
                page.SendDisappearing();
            }
            var shown = next.Where(p => !old.Contains(p)).ToList();
            foreach (var page in shown)
            {
                Hook(page);
                page.IsPlatformEnabled = true;
                CreateRenderers(page);
            }
            foreach (var page in shown)
            {
                page.SendAppearing();
            }
        }

        static void Hook(Page page)
        {
            if (!_hooked.Add(page))
            {
                return;
            }
            page.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "CurrentPage" && _visible.Contains(page))
                {
                    RequestRefresh();
                }
            };
            page.DescendantAdded += (s, e) => CreateRenderers(e.Element);
        }

        static void CreateRenderers(Element root)
        {
            foreach (var element in new[] { root }.Concat(root.Descendants()).OfType<VisualElement>())
            {
                var type = Registrar.Registered.GetHandlerType(element.GetType());
                if (type != null && typeof(IVisualElementRenderer).IsAssignableFrom(type) && !_renderers.TryGetValue(element, out _))
                {
                    var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, _context);
                    _renderers.Add(element, renderer);
                    renderer.SetElement(element);
                }
            }
        }
    }
}
