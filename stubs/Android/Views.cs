// Stand-in for Android.Views: the view tree, inflation and events the app uses; views keep real state for the phone.
using System;
using System.Collections.Generic;
using Android.Content;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum SoftInput { StateHidden = 2, StateAlwaysHidden = 3, AdjustResize = 16, AdjustPan = 32 }

    [Flags]
    public enum WindowManagerFlags { Fullscreen = 0x400, KeepScreenOn = 0x80 }

    public class Window : Java.Lang.Object
    {
        public void SetSoftInputMode(SoftInput mode) { }
        public void AddFlags(WindowManagerFlags flags) { }
        public void ClearFlags(WindowManagerFlags flags) { }
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) { }
        public void SetLayout(int width, int height) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable drawable) { }
    }

    public class View : Java.Lang.Object
    {
        readonly Dictionary<int, Java.Lang.Object> _tags = new Dictionary<int, Java.Lang.Object>();
        public View(Context context) { Context = context; }
        public Context Context { get; }
        public int Id { get; set; } = -1;
        public virtual ViewStates Visibility { get; set; } = ViewStates.Visible;
        public virtual bool Enabled { get; set; } = true;
        public bool Clickable { get; set; } = true;
        public bool Focusable { get; set; }
        public bool FocusableInTouchMode { get; set; }
        public bool Selected { get; set; }
        public float Alpha { get; set; } = 1;
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(-2, -2);
        public Android.Graphics.Drawables.Drawable Background { get; set; }
        /// <summary>
        /// Height and Width are always 0 and MeasuredHeight is always 48 in this stub. A real view
        /// gets these sizes from measure and layout.
        /// </summary>
        public int Height => 0;
        public int Width => 0;
        public int MeasuredHeight => 48;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;

        public Java.Lang.Object GetTag(int key) => _tags.TryGetValue(key, out var v) ? v : null;
        public void SetTag(int key, Java.Lang.Object tag) => _tags[key] = tag;

        public bool PerformClick()
        {
            if (!Enabled || Visibility != ViewStates.Visible) return false;
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }
        public bool PerformLongClick() { LongClick?.Invoke(this, new LongClickEventArgs()); return true; }
        internal bool HasClick => Click != null;

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public virtual View FindViewById(int id) => Id == id ? this : null;

        /// <summary>
        /// This always reports success. A real view returns false when it cannot take focus, for
        /// example when it is not focusable or not visible.
        /// </summary>
        public bool RequestFocus() => true;
        public void ClearFocus() { }
        public void SetBackgroundColor(Android.Graphics.Color color) { }
        public void SetBackgroundResource(int resId) { }
        public void SetPadding(int left, int top, int right, int bottom) { }
        public void Measure(int widthSpec, int heightSpec) { }
        public void Invalidate() { }
        public void StartAnimation(object animation) { }

        public class LongClickEventArgs : EventArgs { public bool Handled { get; set; } }
        public static class MeasureSpec
        {
            /// <summary>
            /// The mode is dropped and the size comes back unchanged. Real Android packs the mode
            /// into the top bits of the spec.
            /// </summary>
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => size;
        }
    }

    public enum MeasureSpecMode { Unspecified = 0, Exactly = 0x40000000, AtMost = unchecked((int)0x80000000) }

    public class ViewGroup : View
    {
        readonly List<View> _children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public int ChildCount => _children.Count;
        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;
        internal IReadOnlyList<View> Children => _children;

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            child.Parent?.RemoveView(child);
            child.Parent = this;
            if (index < 0 || index > _children.Count) _children.Add(child); else _children.Insert(index, child);
        }
        public void AddView(View child, LayoutParams p) { child.LayoutParameters = p; AddView(child); }
        public virtual void RemoveView(View child) { if (_children.Remove(child)) child.Parent = null; }
        public virtual void RemoveAllViews() { foreach (var c in _children) c.Parent = null; _children.Clear(); }

        public override View FindViewById(int id)
        {
            if (Id == id) return this;
            foreach (var c in _children) { var v = c.FindViewById(id); if (v != null) return v; }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context _context;
        public LayoutInflater(Context context) { _context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Phone.Inflate(resource, _context);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }
    }

    public enum GravityFlags { Center = 17, Left = 3, Right = 5, Top = 48, Bottom = 80 }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// This always returns true, whether or not a keyboard was shown. The real method returns
        /// true only when it actually hid the keyboard.
        /// </summary>
        public bool HideSoftInputFromWindow(IntPtr token, HideSoftInputFlags flags) => true;
    }
}
