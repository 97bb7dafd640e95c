// Stand-in for the phone itself: one UI thread with its queue, the activity stack, dialogs and toasts, layout
// inflation from the app's Resources/layout, device services (GPS, network, camera) and the screen text.
// The tests and the console program (stubs/Device) drive the app through Phone.Do.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using DiagnosticListener = System.Diagnostics.DiagnosticListener;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android
{
    public static class Phone
    {
        #region State
        static readonly List<Activity> _stack = new List<Activity>();
        static readonly List<Dialog> _dialogs = new List<Dialog>();
        static readonly ConcurrentQueue<Action> _queue = new ConcurrentQueue<Action>();
        static readonly AutoResetEvent _signal = new AutoResetEvent(false);
        static readonly UiContext _context = new UiContext();
        static int _pending, _http;
        static Thread _ui;
        static Exception _crash;
        static Assembly _app;
        static Dictionary<string, int> _ids = new Dictionary<string, int>();
        static Dictionary<int, string> _idNames = new Dictionary<int, string>(), _layouts = new Dictionary<int, string>();
        static XDocument _manifest;
        static string _nextPhoto;

        public static string DataDir { get; private set; } = Path.Combine(Path.GetTempPath(), "erp-phone");
        public static bool NetworkOn { get; set; } = true;
        public static bool GpsOn { get; set; } = true;
        public static (double lat, double lng)? GpsPosition { get; set; }
        public static string LastToast { get; private set; }
        /// <summary>The result the last finished activity set (code and data), whether or not a caller took it.</summary>
        public static (Android.App.Result code, Intent data) LastResult { get; private set; }
        /// <summary>Intents that no activity of the app handles (a file to view, the settings), as the phone printed them.</summary>
        public static List<string> Printed { get; } = new List<string>();
        public static TimeSpan IdleLimit { get; set; } = TimeSpan.FromSeconds(30);
        public static Activity Top { get { lock (_stack) return _stack.LastOrDefault(); } }
        public static Dialog TopDialog { get { lock (_dialogs) return _dialogs.LastOrDefault(); } }
        public static string PackageName => Manifest("package");

        static Phone()
        {
            DiagnosticListener.AllListeners.Subscribe(new HttpObserver());
        }

        /// <summary>Turns the phone on for an app: clears the screen stack and device state, and points the app's
        /// personal folder (where its database lives) into the phone's data folder.</summary>
        public static void Reset(Assembly app, string dataDir)
        {
            _app = app;
            _ids = new Dictionary<string, int>();
            _idNames = new Dictionary<int, string>();
            _layouts = new Dictionary<int, string>();
            foreach (var f in app.GetType("ERP.Resource+Id")?.GetFields() ?? new FieldInfo[0]) { var v = (int)f.GetValue(null); _ids[f.Name] = v; _idNames[v] = f.Name; }
            foreach (var f in app.GetType("ERP.Resource+Layout")?.GetFields() ?? new FieldInfo[0]) _layouts[(int)f.GetValue(null)] = f.Name;
            var manifest = Path.Combine(AppDir, "Properties", "AndroidManifest.xml");
            _manifest = File.Exists(manifest) ? XDocument.Load(manifest) : new XDocument(new XElement("manifest"));
            lock (_stack) _stack.Clear();
            lock (_dialogs) _dialogs.Clear();
            while (_queue.TryDequeue(out _)) { }
            _pending = 0; _crash = null; _nextPhoto = null; LastToast = null; LastResult = default; Printed.Clear();
            NetworkOn = true; GpsOn = true; GpsPosition = (-1.2921, 36.8219);
            DataDir = dataDir;
            // On Linux the personal folder is $HOME/Documents, and it counts only once it exists.
            Directory.CreateDirectory(Path.Combine(dataDir, "Documents"));
            Environment.SetEnvironmentVariable("HOME", dataDir);
        }

        static string AppDir => Path.GetDirectoryName(_app.Location);
        #endregion

        #region UI thread
        class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Phone.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => d(state);
            public override void OperationStarted() => Interlocked.Increment(ref _pending);
            public override void OperationCompleted() { Interlocked.Decrement(ref _pending); _signal.Set(); }
            public override SynchronizationContext CreateCopy() => this;
        }

        class HttpObserver : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(DiagnosticListener listener) { if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this, (name, a, b) => true); }
            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key.EndsWith("HttpRequestOut.Start")) Interlocked.Increment(ref _http);
                else if (e.Key.EndsWith("HttpRequestOut.Stop")) { Interlocked.Decrement(ref _http); _signal.Set(); }
            }
            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }

        /// <summary>Queues an action for the UI thread.</summary>
        public static void Post(Action action) { _queue.Enqueue(action); _signal.Set(); }

        public static void RunOnUiThread(Action action)
        {
            if (Thread.CurrentThread == _ui) action(); else Post(action);
        }

        /// <summary>Keeps the phone busy until a background task ends.</summary>
        public static void Track(Task task)
        {
            Interlocked.Increment(ref _pending);
            task.ContinueWith(t => { Interlocked.Decrement(ref _pending); _signal.Set(); });
        }

        static void EnterUi()
        {
            _ui = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(_context);
        }

        /// <summary>Runs queued actions until the app is idle: nothing queued, no async work or request running, no
        /// progress dialog showing; or until the time limit.</summary>
        public static void RunUntilIdle()
        {
            EnterUi();
            var limit = DateTime.UtcNow + IdleLimit;
            int quiet = 0;
            while (DateTime.UtcNow < limit)
            {
                if (_queue.TryDequeue(out var action))
                {
                    quiet = 0;
                    try { action(); }
                    catch (Exception ex) { _crash ??= ex; }
                    continue;
                }
                bool busy = _pending > 0 || _http > 0;
                lock (_dialogs) busy |= _dialogs.Any(d => d is ProgressDialog);
                if (!busy && ++quiet > 3) break;
                _signal.WaitOne(busy ? 50 : 10);
            }
        }
        #endregion

        #region Activities, dialogs, toasts
        internal static void StartActivity(Activity caller, Intent intent, int requestCode)
        {
            // An intent with no component is only printed, while Android resolves it to another
            // app's activity or throws ActivityNotFoundException when none handles it.
            if (intent.Component == null)
            {
                lock (Printed) Printed.Add("intent: " + intent);
                return;
            }
            Post(() =>
            {
                var a = (Activity)Activator.CreateInstance(intent.Component);
                a.Intent = intent; a.Caller = caller; a.RequestCode = requestCode;
                lock (_stack) _stack.Add(a);
                a.Create();
            });
        }

        internal static void Finish(Activity a) => Post(() =>
        {
            bool top;
            lock (_stack) { top = _stack.LastOrDefault() == a; _stack.Remove(a); }
            lock (_dialogs) _dialogs.RemoveAll(d => d.Context == a);
            a.Destroy();
            LastResult = (a.ResultCode, a.ResultData);
            if (a.Caller != null && a.RequestCode >= 0 && _stack.Contains(a.Caller)) a.Caller.DeliverResult(a.RequestCode, a.ResultCode, a.ResultData);
            if (top) Top?.Resume();
        });

        internal static void FinishAll() { foreach (var a in _stack.ToList()) a.Finish(); }

        internal static void ShowDialog(Dialog d) { lock (_dialogs) _dialogs.Add(d); _signal.Set(); }
        internal static void DismissDialog(Dialog d) { lock (_dialogs) _dialogs.Remove(d); _signal.Set(); }
        /// <summary>
        /// Only the last toast's text is kept, and it shows in Screen until another toast replaces
        /// it or the phone is reset, while an Android toast goes away after a short time.
        /// </summary>
        internal static void ShowToast(string text) => LastToast = text;

        /// <summary>
        /// A permission counts as granted whenever the manifest lists it, with no prompt, while
        /// Android from API level 23 also asks the user for dangerous ones such as camera and
        /// location.
        /// </summary>
        internal static bool HasPermission(string permission) =>
            _manifest?.Root?.Elements("uses-permission").Any(e => (string)e.Attribute(AndroidNs + "name") == permission) ?? false;

        /// <summary>An attribute of the manifest's root (package, versionName, versionCode) or of its application (label).</summary>
        public static string Manifest(string name) =>
            (string)_manifest?.Root?.Attribute(name) ?? (string)_manifest?.Root?.Attribute(AndroidNs + name)
            ?? (string)_manifest?.Root?.Element("application")?.Attribute(AndroidNs + name) ?? "";

        /// <summary>The path of the photo the camera returns next (null: the user cancels).</summary>
        internal static string TakeNextPhoto() { var p = _nextPhoto; _nextPhoto = null; return p; }
        #endregion

        #region Resources and layouts
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly Dictionary<string, int> _platformIds = new Dictionary<string, int>();

        /// <summary>The app's Resource.Id for a name; names the app does not have (dialog buttons) get ids of the platform's own.</summary>
        public static int IdOf(string name)
        {
            if (_ids.TryGetValue(name, out var id)) return id;
            lock (_platformIds)
            {
                if (!_platformIds.TryGetValue(name, out id)) { id = 0x01020100 + _platformIds.Count; _platformIds[name] = id; _idNames[id] = name; }
                return id;
            }
        }

        static string NameOf(int id) => _idNames.TryGetValue(id, out var n) ? n : null;

        internal static View Inflate(int layout, Context context)
        {
            // Any platform layout (top byte 0x01) becomes a bare TextView with id Text1, while
            // Android's own layouts, such as two-line list items, can hold more views.
            if (layout >> 24 == 0x01) return new TextView(context) { Id = Android.Resource.Id.Text1 };
            if (!_layouts.TryGetValue(layout, out var name)) throw new ArgumentException("No layout with id 0x" + layout.ToString("x"));
            var doc = XDocument.Load(Path.Combine(AppDir, "Resources", "layout", name + ".xml"));
            return Build(doc.Root, context);
        }

        static readonly Dictionary<string, Type> _viewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        static Type ViewType(string tag)
        {
            lock (_viewTypes)
            {
                if (_viewTypes.TryGetValue(tag, out var t)) return t;
                var views = typeof(View).Assembly.GetTypes().Where(x => typeof(View).IsAssignableFrom(x) && !x.IsAbstract).ToList();
                var last = tag.Split('.').Last();
                t = views.FirstOrDefault(x => string.Equals(x.FullName, tag, StringComparison.OrdinalIgnoreCase))
                    ?? (tag.Contains('.') ? null : views.FirstOrDefault(x => x.Name == tag && (x.Namespace == "Android.Widget" || x.Namespace == "Android.Views")))
                    ?? views.FirstOrDefault(x => x.Name == last)
                    ?? typeof(FrameLayout);
                return _viewTypes[tag] = t;
            }
        }

        static View Build(XElement e, Context context)
        {
            if (e.Name.LocalName == "include")
            {
                // Only the include's id is applied to the included view, while Android also
                // applies the include's layout attributes.
                var included = ((string)e.Attribute("layout")).Split('/').Last();
                var v = Inflate(_layouts.First(kv => kv.Value == included).Key, context);
                var iid = (string)e.Attribute(AndroidNs + "id");
                if (iid != null) v.Id = IdOf(iid.Split('/').Last());
                return v;
            }
            var view = (View)Activator.CreateInstance(ViewType(e.Name.LocalName), context);
            // Only id, visibility, enabled, text, hint and checked are read, so sizes, margins,
            // styles and the layout's other attributes are ignored.
            string Attr(string n) => (string)e.Attribute(AndroidNs + n);
            if (Attr("id") is string id) view.Id = IdOf(id.Split('/').Last());
            if (Attr("visibility") is string vis) view.Visibility = vis == "gone" ? ViewStates.Gone : vis == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (Attr("enabled") == "false") view.Enabled = false;
            if (view is TextView tv)
            {
                // A text given as a resource reference (starting with @) is left unset, while
                // Android resolves it to the string.
                if (Attr("text") is string text && !text.StartsWith("@")) tv.Text = text;
                if (Attr("hint") is string hint) tv.Hint = hint;
            }
            if (view is CompoundButton cb && Attr("checked") == "true") cb.Checked = true;
            if (view is ViewGroup g) foreach (var child in e.Elements()) g.AddView(Build(child, context));
            return view;
        }
        #endregion

        #region The user
        /// <summary>Starts an activity as the launcher does (no caller), then waits until the app is idle.</summary>
        public static void Start(Type activity, Intent intent = null)
        {
            intent ??= new Intent();
            intent.Component = activity;
            StartActivity(null, intent, -1);
            RunUntilIdle();
        }

        public static Type MainLauncher(Assembly app) =>
            app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

        /// <summary>The view with that id name on the screen: in the open dialog first, then the top activity.</summary>
        public static View Find(string name)
        {
            int id = IdOf(name);
            var v = TopDialog?.ContentView?.FindViewById(id) ?? Top?.FindViewById(id);
            return v ?? throw new InvalidOperationException("No view #" + name + " on the screen");
        }
        public static T Find<T>(string name) where T : View => (T)Find(name);

        static void Check(View v, string name)
        {
            for (var p = v; p != null; p = p.Parent)
                if (p.Visibility != ViewStates.Visible) throw new InvalidOperationException("#" + name + " is not shown");
        }

        /// <summary>Carries out one console command and returns the screen after it.</summary>
        public static string Do(string command)
        {
            EnterUi();
            int printed = Printed.Count;
            var parts = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            string Rest(int from) => string.Join(" ", command.Trim().Split(' ', from + 1, StringSplitOptions.RemoveEmptyEntries).Skip(from));
            if (parts.Length == 0) return Screen();
            switch (parts[0])
            {
                case "screen": break;
                case "tap":
                    if (parts.Length >= 4)
                    {
                        var row = Find<ListView>(parts[1]).GetRow(int.Parse(parts[2])) ?? throw new InvalidOperationException("No row " + parts[2]);
                        (row.FindViewById(IdOf(parts[3])) ?? throw new InvalidOperationException("No view #" + parts[3] + " in the row")).PerformClick();
                    }
                    else { var v = Find(parts[1]); Check(v, parts[1]); if (!v.PerformClick()) throw new InvalidOperationException("#" + parts[1] + " is disabled"); }
                    break;
                case "type":
                    { var v = Find<TextView>(parts[1]); Check(v, parts[1]); v.Text = Rest(2); }
                    break;
                case "pick":
                    { var s = Find<Spinner>(parts[1]); Check(s, parts[1]); int n = int.Parse(parts[2]); if (n < 0 || n >= s.Count) throw new InvalidOperationException("No item " + n); s.SetSelection(n); }
                    break;
                case "item":
                    { var l = Find<ListView>(parts[1]); int n = int.Parse(parts[2]); l.RaiseItemClick(n, l.GetRow(n)); }
                    break;
                case "scroll":
                    Find<ListView>(parts[1]).ScrollTo(int.Parse(parts[2]));
                    break;
                case "check":
                    {
                        var c = parts.Length >= 4 ? (CompoundButton)Find<ListView>(parts[1]).GetRow(int.Parse(parts[2]))?.FindViewById(IdOf(parts[3])) : Find<CompoundButton>(parts[1]);
                        if (c == null) throw new InvalidOperationException("No check box #" + parts[3] + " in row " + parts[2]);
                        Check(c, parts[1]); c.Toggle();
                    }
                    break;
                case "query":
                    Find<SearchView>(parts[1]).SetQuery(Rest(2), false);
                    break;
                case "date":
                    (TopDialog as DatePickerDialog ?? throw new InvalidOperationException("No date picker open")).Pick(DateTime.ParseExact(parts[1], "yyyy-MM-dd", CultureInfo.InvariantCulture));
                    break;
                case "maptap":
                    {
                        var map = FindMap(Find(parts[1])) ?? throw new InvalidOperationException("No map in #" + parts[1]);
                        map.Tap(double.Parse(parts[2], CultureInfo.InvariantCulture), double.Parse(parts[3], CultureInfo.InvariantCulture));
                    }
                    break;
                case "back":
                    // A cancelable dialog gets Dismiss here, while Android's back key calls its
                    // cancel, which also runs the cancel listener.
                    if (TopDialog is Dialog d && d.Cancelable) d.Dismiss(); else Top?.OnBackPressed();
                    break;
                case "gps":
                    if (parts[1] == "off") GpsOn = false;
                    else if (parts[1] == "on") GpsOn = true;
                    else { GpsOn = true; GpsPosition = (double.Parse(parts[1], CultureInfo.InvariantCulture), double.Parse(parts[2], CultureInfo.InvariantCulture)); }
                    break;
                case "net":
                    NetworkOn = parts[1] == "on";
                    break;
                case "camera":
                    _nextPhoto = Path.GetFullPath(Rest(1));
                    break;
                case "start":
                    {
                        var type = _app.GetTypes().FirstOrDefault(t => t.Name == parts[1]) ?? throw new InvalidOperationException("No activity " + parts[1]);
                        var intent = new Intent();
                        foreach (var extra in parts.Skip(2).Select((p, i) => p.Substring(p.IndexOf('=') + 1).StartsWith("{") ? Rest(2 + i) : p))
                        {
                            int eq = extra.IndexOf('=');
                            var key = extra.Substring(0, eq);
                            if (key.EndsWith(":int")) intent.PutExtra(key.Substring(0, key.Length - 4), int.Parse(extra.Substring(eq + 1)));
                            else intent.PutExtra(key, extra.Substring(eq + 1));
                            if (extra.Substring(eq + 1).StartsWith("{")) break;
                        }
                        intent.Component = type;
                        StartActivity(Top, intent, -1);
                    }
                    break;
                default:
                    throw new InvalidOperationException("Unknown command: " + parts[0]);
            }
            RunUntilIdle();
            var crash = _crash;
            _crash = null;
            if (crash != null) throw new InvalidOperationException("The app crashed: " + crash.Message, crash);
            lock (Printed) return string.Concat(Printed.Skip(printed).Select(p => p + Environment.NewLine)) + Screen();
        }

        static Android.Gms.Maps.GoogleMap FindMap(View v)
        {
            if (v is Android.Gms.Maps.MapView mv) return mv.Map;
            if (v is ViewGroup g) foreach (var c in g.Children) { var m = FindMap(c); if (m != null) return m; }
            return null;
        }
        #endregion

        #region Screen text
        /// <summary>The top activity's shown views, one a line (#id Type "text"), the open dialog on top, the last toast.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            var top = Top;
            sb.AppendLine("== " + (top?.GetType().Name ?? "(home)") + " ==");
            if (top?.ContentView != null) Describe(top.ContentView, 0, sb);
            if (TopDialog is Dialog d)
            {
                sb.AppendLine("-- dialog" + (string.IsNullOrEmpty(d.Describe()) ? "" : ": " + d.Describe()) + " --");
                if (d is AlertDialog ad && ad.Message != null && d.ContentView == null) sb.AppendLine(ad.Message);
                if (d.ContentView != null) Describe(d.ContentView, 0, sb);
            }
            if (LastToast != null) sb.AppendLine("toast: \"" + LastToast + "\"");
            return sb.ToString();
        }

        static void Describe(View v, int depth, StringBuilder sb)
        {
            if (v.Visibility != ViewStates.Visible) return;
            var name = NameOf(v.Id);
            var line = Line(v, name);
            if (line != null) { sb.Append(' ', depth * 2).AppendLine(line); depth++; }
            if (v is ListView lv)
            {
                for (int i = 0; i < lv.Rows.Count; i++) sb.Append(' ', depth * 2).AppendLine("[" + i + "] " + TextsOf(lv.Rows[i]));
                return;
            }
            if (v is Android.Gms.Maps.MapView mv) { sb.Append(' ', depth * 2).AppendLine(mv.Map.ToString()); return; }
            if (v is ViewGroup g && !(v is Spinner)) foreach (var c in g.Children) Describe(c, depth, sb);
        }

        static string Line(View v, string name)
        {
            var sb = new StringBuilder();
            if (name != null) sb.Append('#').Append(name).Append(' ');
            sb.Append(v.GetType().Name);
            switch (v)
            {
                case CompoundButton cb: sb.Append(cb.Checked ? " [x]" : " [ ]").Append(" \"").Append(cb.Text).Append('"'); break;
                case TextView tv:
                    if (name == null && tv.Text == "") return null;
                    sb.Append(" \"").Append(tv.Text).Append('"');
                    break;
                case Spinner sp: sb.Append(" \"").Append(sp.SelectedText).Append("\" (").Append(sp.Count).Append(" items)"); break;
                case ListView lv: sb.Append(" (").Append(lv.Count).Append(" rows)"); break;
                case SearchView sv: sb.Append(" \"").Append(sv.Query).Append('"'); break;
                case ImageView iv:
                    if (iv.Drawable is Android.Graphics.Drawables.BitmapDrawable bd && bd.Bitmap != null) sb.Append(" [image ").Append(bd.Bitmap.Width).Append('x').Append(bd.Bitmap.Height).Append(']');
                    break;
                default:
                    if (name == null) return null;
                    break;
            }
            if (!v.Enabled) sb.Append(" (disabled)");
            return sb.ToString();
        }

        /// <summary>The texts of the shown text views under a view, joined by " | ".</summary>
        public static string TextsOf(View v)
        {
            var texts = new List<string>();
            void Walk(View x)
            {
                if (x.Visibility != ViewStates.Visible) return;
                if (x is CompoundButton cb) texts.Add((cb.Checked ? "[x] " : "[ ] ") + cb.Text);
                else if (x is TextView t && t.Text != "") texts.Add(t.Text);
                if (x is ViewGroup g) foreach (var c in g.Children) Walk(c);
            }
            Walk(v);
            return string.Join(" | ", texts);
        }
        #endregion
    }
}
