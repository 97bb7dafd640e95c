// Stand-in for Android.App (activities, dialogs, fragments): only the members the app calls, run by the phone (Phone.cs).
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public bool NoHistory { get; set; }
    }

    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    public class Application : ContextWrapper
    {
        static readonly Application _context = new Application();
        public static Context Context => _context;
    }

    public class ActionBar : Java.Lang.Object
    {
        public bool IsShowing { get; private set; } = true;
        public string Title { get; set; }
        public void Hide() => IsShowing = false;
        public void Show() => IsShowing = true;
    }

    public class Activity : ContextWrapper
    {
        public Intent Intent { get; set; } = new Intent();
        public ActionBar ActionBar { get; } = new ActionBar();
        public View ContentView { get; private set; }
        public bool IsFinishing { get; private set; }
        public string Title { get; set; }
        public FragmentManager FragmentManager { get; }
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public Activity Parent => null;
        internal int RequestCode = -1;
        internal Activity Caller;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;

        public Activity() { FragmentManager = new FragmentManager(this); }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }
        public virtual void OnBackPressed() => Finish();

        internal void Create() { OnCreate(null); OnStart(); OnResume(); }
        internal void Resume() => OnResume();
        internal void Pause() => OnPause();
        internal void Destroy() { OnStop(); OnDestroy(); }
        internal void DeliverResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public void SetContentView(int layoutResId) => ContentView = LayoutInflater.Inflate(layoutResId, null);
        public void SetContentView(View view) => ContentView = view;

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public View FindViewById(int id) => ContentView?.FindViewById(id) ?? FragmentManager.FindViewInFragments(id);

        public override void StartActivity(Intent intent) => Phone.StartActivity(this, intent, -1);
        public void StartActivityForResult(Intent intent, int requestCode) => Phone.StartActivity(this, intent, requestCode);
        public void SetResult(Result resultCode) { ResultCode = resultCode; }
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish() { if (!IsFinishing) { IsFinishing = true; Phone.Finish(this); } }
        public void FinishAffinity() => Phone.FinishAll();
        public void RunOnUiThread(Action action) => Phone.RunOnUiThread(action);
        /// <summary>
        /// This stub shows no prompt and posts the result from Phone.HasPermission; Android asks
        /// the user for permissions not yet granted.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode) =>
            Phone.Post(() => OnRequestPermissionsResult(requestCode, permissions, Array.ConvertAll(permissions, p => Phone.HasPermission(p) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied)));
        public Android.Content.PM.Permission CheckSelfPermission(string permission) => Phone.HasPermission(permission) ? Android.Content.PM.Permission.Granted : Android.Content.PM.Permission.Denied;
        public Window Window { get; } = new Window();
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public Dialog() { }
        public Dialog(Context context) { Context = context; }
        public Context Context { get; }
        public View ContentView { get; protected set; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public Window Window { get; } = new Window();
        public event EventHandler DismissEvent;
        public virtual void Show() { if (!IsShowing) { IsShowing = true; Phone.ShowDialog(this); } }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            Phone.DismissDialog(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }
        public void Cancel() => Dismiss();
        /// <summary>
        /// Hide here dismisses and raises DismissEvent; Android's hide only hides the window, and
        /// the dialog can be shown again.
        /// </summary>
        public void Hide() => Dismiss();
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// Ignored in this stub; in Android it decides whether a touch outside cancels the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool flag) { }
        public void SetContentView(View view) => ContentView = view;
        public void SetContentView(int layoutResId) => ContentView = new LayoutInflater(Context).Inflate(layoutResId, null);
        public void SetTitle(string title) => Title = title;
        public string Title { get; set; }
        public T FindViewById<T>(int id) where T : View => (T)ContentView?.FindViewById(id);
        /// <summary>The text the phone shows for this dialog above its views.</summary>
        internal virtual string Describe() => Title;
    }

    public class AlertDialog : Dialog
    {
        internal string Message;
        internal readonly List<(string text, EventHandler<DialogClickEventArgs> handler, int which)> Buttons = new List<(string, EventHandler<DialogClickEventArgs>, int)>();
        public AlertDialog(Context context) : base(context) { }

        public void SetMessage(string message) => Message = message;
        public void SetView(View view) => ContentView = view;
        public void SetButton(string text, EventHandler<DialogClickEventArgs> handler) => Buttons.Add((text, handler, -1));

        public override void Show()
        {
            if (Buttons.Count > 0 && !(ContentView is ViewGroup g && g.Tag?.ToString() == "buttons"))
            {
                var box = new LinearLayout(Context) { Tag = "buttons" };
                // A custom view replaces the message here; Android shows the message above the
                // custom view.
                if (ContentView != null) box.AddView(ContentView);
                else if (Message != null) box.AddView(new TextView(Context) { Id = Phone.IdOf("message"), Text = Message });
                foreach (var (text, handler, which) in Buttons)
                {
                    var b = new Button(Context) { Id = Phone.IdOf(which == -1 ? "button1" : which == -2 ? "button2" : "button3"), Text = text };
                    var w = which;
                    // The dialog is dismissed before the handler runs; in Android the click
                    // handler runs first and the dialog is dismissed after.
                    b.Click += (s, e) => { Dismiss(); handler?.Invoke(this, new DialogClickEventArgs(w)); };
                    box.AddView(b);
                }
                ContentView = box;
            }
            base.Show();
        }

        internal override string Describe() => Title;

        public class Builder : Java.Lang.Object
        {
            readonly AlertDialog _dialog;
            public Builder(Context context) { _dialog = new AlertDialog(context); }
            public Builder(Context context, int theme) : this(context) { }
            public Builder SetTitle(string title) { _dialog.Title = title; return this; }
            public Builder SetMessage(string message) { _dialog.Message = message; return this; }
            public Builder SetView(View view) { _dialog.ContentView = view; return this; }
            public Builder SetCancelable(bool flag) { _dialog.SetCancelable(flag); return this; }
            public Builder SetIcon(int resId) => this;
            /// <summary>
            /// Each call adds one more button; Android keeps at most one positive, one negative and
            /// one neutral button, a later call replacing the earlier.
            /// </summary>
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.Buttons.Add((text, handler, -1)); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.Buttons.Add((text, handler, -2)); return this; }
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.Buttons.Add((text, handler, -3)); return this; }
            public AlertDialog Create() => _dialog;
            public AlertDialog Show() { _dialog.Show(); return _dialog; }
        }
    }

    public enum ProgressDialogStyle { Spinner = 0, Horizontal = 1 }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        /// <summary>
        /// Ignored, and Max and Progress are never drawn; Android's horizontal style shows a
        /// progress bar.
        /// </summary>
        public void SetProgressStyle(ProgressDialogStyle style) { }
        public bool Indeterminate { get; set; }
        public int Max { get; set; }
        public int Progress { get; set; }
        public override void Show()
        {
            if (ContentView == null) ContentView = new TextView(Context) { Id = Phone.IdOf("message"), Text = Message };
            base.Show();
        }
        internal override string Describe() => "progress " + Message;
    }

    public class DatePickerDialog : AlertDialog
    {
        public interface IOnDateSetListener { void OnDateSet(DatePicker view, int year, int month, int dayOfMonth); }

        public class DateSetEventArgs : EventArgs
        {
            public DateSetEventArgs(DateTime date) { Date = date; }
            public DateTime Date { get; }
            public int Year => Date.Year;
            public int MonthOfYear => Date.Month - 1;
            public int DayOfMonth => Date.Day;
        }

        readonly IOnDateSetListener _listener;
        readonly EventHandler<DateSetEventArgs> _handler;
        public DatePicker DatePicker { get; }

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            _listener = listener;
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, month, dayOfMonth);
            ContentView = DatePicker;
        }

        public DatePickerDialog(Context context, EventHandler<DateSetEventArgs> handler, int year, int month, int dayOfMonth)
            : this(context, (IOnDateSetListener)null, year, month, dayOfMonth) { _handler = handler; }

        /// <summary>The user picks a date and presses OK.</summary>
        internal void Pick(DateTime date)
        {
            DatePicker.UpdateDate(date.Year, date.Month - 1, date.Day);
            Dismiss();
            _listener?.OnDateSet(DatePicker, date.Year, date.Month - 1, date.Day);
            _handler?.Invoke(this, new DateSetEventArgs(date));
        }

        internal override string Describe() => "date picker " + DatePicker.DateTime.ToString("yyyy-MM-dd");
    }

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }
        public string Tag { get; internal set; }
        public int ContainerId { get; internal set; }
        public virtual View View { get; internal set; }
        public virtual void OnCreate(Bundle savedInstanceState) { }
    }

    public class DialogFragment : Fragment
    {
        public Dialog Dialog { get; private set; }
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public void Show(FragmentManager manager, string tag)
        {
            Activity = manager.Owner;
            Tag = tag;
            Dialog = OnCreateDialog(null);
            // The fragment is not added to the FragmentManager here, so FindFragmentByTag cannot
            // find it; Android's show adds it under the tag.
            Dialog.Show();
        }
        public void Dismiss() => Dialog?.Dismiss();
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly Activity Owner;
        internal readonly List<Fragment> Fragments = new List<Fragment>();
        internal FragmentManager(Activity owner) { Owner = owner; }
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public T FindFragmentById<T>(int id) where T : Fragment => (T)Fragments.Find(f => f.ContainerId == id);
        public T FindFragmentByTag<T>(string tag) where T : Fragment => (T)Fragments.Find(f => f.Tag == tag);
        public bool ExecutePendingTransactions() => true;
        internal View FindViewInFragments(int id)
        {
            foreach (var f in Fragments) { var v = f.View?.FindViewById(id); if (v != null) return v; }
            return null;
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager _manager;
        readonly List<Action> _ops = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            _ops.Add(() =>
            {
                fragment.Activity = _manager.Owner;
                fragment.ContainerId = containerViewId;
                fragment.Tag = tag;
                _manager.Fragments.Add(fragment);
                // Only OnCreate runs here and View is used only if already set; Android also calls
                // onCreateView and the later lifecycle steps.
                fragment.OnCreate(null);
                var container = _manager.Owner.FindViewById(containerViewId) as ViewGroup;
                if (fragment.View != null) container?.AddView(fragment.View);
            });
            return this;
        }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            _ops.Add(() =>
            {
                _manager.Fragments.RemoveAll(f => f.ContainerId == containerViewId);
                (_manager.Owner.FindViewById(containerViewId) as ViewGroup)?.RemoveAllViews();
            });
            return Add(containerViewId, fragment, tag);
        }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Remove(Fragment fragment) { _ops.Add(() => _manager.Fragments.Remove(fragment)); return this; }
        /// <summary>
        /// Ignored here, so Back does not undo the transaction as it does in Android.
        /// </summary>
        public FragmentTransaction AddToBackStack(string name) => this;
        /// <summary>
        /// Operations run at once, in the order added, and 0 is returned; Android's commit
        /// schedules them for later and returns a negative number unless the transaction was added
        /// to the back stack.
        /// </summary>
        public int Commit() { foreach (var op in _ops) op(); return 0; }
        public int CommitAllowingStateLoss() => Commit();
    }
}
