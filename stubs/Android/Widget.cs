// Stand-in for Android.Widget: widgets that keep real state (text, checks, spinner selection, list rows) for the phone.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        public string Text { get; private set; }
        /// <summary>
        /// The context and duration are ignored. Show passes the text to the phone rather than
        /// drawing anything on screen.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast { Text = text };
        public void Show() => Phone.ShowToast(Text);
        public void SetGravity(Android.Views.GravityFlags gravity, int x, int y) { }
    }

    public class TextView : View
    {
        string _text = "";
        public TextView(Context context) : base(context) { }
        public virtual string Text
        {
            get => _text;
            set
            {
                var old = _text;
                _text = value ?? "";
                // TextChanged fires only when the stored text really changes, and AfterTextChanged
                // is never raised in this stub. On Android, setting the same text again still
                // notifies text watchers, and after-changed follows every change.
                if (old != _text) TextChanged?.Invoke(this, new Android.Text.TextChangedEventArgs(_text));
            }
        }
        public string Hint { get; set; }
        public float TextSize { get; set; }
        public Android.Views.GravityFlags Gravity { get; set; }
        public Android.Text.InputTypes InputType { get; set; }
        public event EventHandler<Android.Text.TextChangedEventArgs> TextChanged;
        public event EventHandler<Android.Text.AfterTextChangedEventArgs> AfterTextChanged;
        public void SetText(string text, BufferType type) => Text = text;
        public void SetTextColor(Android.Graphics.Color color) { }
        public void SetTypeface(Android.Graphics.Typeface tf, Android.Graphics.TypefaceStyle style) { }
        public void Append(string text) => Text += text;
        public enum BufferType { Normal = 0, Spannable = 1, Editable = 2 }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public void SetSelection(int index) { }
        public void SelectAll() { }
    }

    public class Button : TextView { public Button(Context context) : base(context) { } }

    public class CompoundButton : Button
    {
        bool _checked;
        public CompoundButton(Context context) : base(context) { }
        public bool Checked
        {
            get => _checked;
            set { if (_checked == value) return; _checked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
        }
        public void Toggle() => Checked = !Checked;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton { public CheckBox(Context context) : base(context) { } }
    public class RadioButton : CompoundButton { public RadioButton(Context context) : base(context) { } }
    public class Switch : CompoundButton { public Switch(Context context) : base(context) { } }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }
        public void SetImageBitmap(Android.Graphics.Bitmap bitmap) => Drawable = bitmap == null ? null : new Android.Graphics.Drawables.BitmapDrawable(bitmap);
        public void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable) => Drawable = drawable;
        /// <summary>
        /// Any resource id gives the same blank Drawable. No image is loaded from resources.
        /// </summary>
        public void SetImageResource(int resId) => Drawable = new Android.Graphics.Drawables.Drawable();
        public void DestroyDrawingCache() { }
        public void SetScaleType(ScaleType type) { }
        public enum ScaleType { FitXy, CenterCrop, FitCenter }
    }

    public class ImageButton : ImageView { public ImageButton(Context context) : base(context) { } }
    public class ProgressBar : View { public ProgressBar(Context context) : base(context) { } }

    public enum Orientation { Horizontal = 0, Vertical = 1 }

    public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public Orientation Orientation { get; set; }
        public new class LayoutParams : ViewGroup.LayoutParams { public LayoutParams(int w, int h) : base(w, h) { } }
    }
    public class RelativeLayout : ViewGroup { public RelativeLayout(Context context) : base(context) { } }
    public class TableLayout : LinearLayout { public TableLayout(Context context) : base(context) { } }
    public class TableRow : LinearLayout { public TableRow(Context context) : base(context) { } }
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        
        public void ScrollTo(int x, int y) { }
    }
    public class HorizontalScrollView : FrameLayout { public HorizontalScrollView(Context context) : base(context) { } }

    #region Adapters
    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        event EventHandler Changed;
    }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { View GetDropDownView(int position, View convertView, ViewGroup parent); }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        protected BaseAdapter() { }
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public event EventHandler Changed;
        public void NotifyDataSetChanged() => Changed?.Invoke(this, EventArgs.Empty);
        public bool IsEmpty => Count == 0;
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => new Java.Lang.Object(this[position]);
    }

    /// <summary>Shows each item's text in the resource's TextView (or the id given).</summary>
    public class ArrayAdapter : BaseAdapter
    {
        protected readonly Context _adapterContext;
        readonly int _resource, _textViewId;
        int _dropDownResource;
        readonly IList _items;
        public ArrayAdapter(Context context, int resource) : this(context, resource, 0, new List<object>()) { }
        public ArrayAdapter(Context context, int resource, IList objects) : this(context, resource, 0, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects)
        {
            _adapterContext = context; _resource = resource; _textViewId = textViewResourceId; _items = objects; _dropDownResource = resource;
        }
        public Context Context => _adapterContext;
        public override int Count => _items.Count;
        public override Java.Lang.Object GetItem(int position) => _items[position] as Java.Lang.Object ?? new Java.Lang.Object(_items[position]);
        public override long GetItemId(int position) => position;
        public void SetDropDownViewResource(int resource) => _dropDownResource = resource;
        public void Add(object item) { _items.Add(item); NotifyDataSetChanged(); }
        public void Clear() { _items.Clear(); NotifyDataSetChanged(); }
        public override View GetView(int position, View convertView, ViewGroup parent) => Bind(_resource, position, convertView);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Bind(_dropDownResource, position, convertView);
        View Bind(int resource, int position, View view)
        {
            view ??= new LayoutInflater(_adapterContext).Inflate(resource, null, false);
            // With no text view id, a row that is not itself a TextView is searched for Text1, and
            // the text is left unset if none is found. The real ArrayAdapter throws in that case.
            var text = (_textViewId != 0 ? view.FindViewById(_textViewId) : view as TextView ?? view.FindViewById(Android.Resource.Id.Text1)) as TextView;
            if (text != null) text.Text = _items[position]?.ToString();
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource, new List<T>()) { }
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, (IList)objects) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, (IList)objects) { }
    }
    #endregion

    #region Adapter views
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }
        public class NothingSelectedEventArgs : EventArgs { }
        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
            public bool Handled { get; set; }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        /// <summary>
        /// The id passed with the click is the position, not the adapter's GetItemId. Android
        /// passes the adapter's id.
        /// </summary>
        internal void RaiseItemClick(int position, View view) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, position));
        /// <summary>
        /// Selection events carry a null view. Android passes the selected item's view.
        /// </summary>
        internal void RaiseItemSelected(int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, null, position, position));
        public bool PerformItemClick(View view, int position, long id) { RaiseItemClick(position, view); return true; }
    }

    public class Spinner : AdapterView
    {
        ISpinnerAdapter _adapter;
        int _selected = -1, _notified = -1;
        bool _checkQueued;
        public Spinner(Context context) : base(context) { }

        public ISpinnerAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter = value;
                _selected = value != null && value.Count > 0 ? 0 : -1;
                _notified = -1;
                QueueSelectionCheck();
            }
        }
        public int Count => _adapter?.Count ?? 0;
        public int SelectedItemPosition => _selected;
        /// <summary>
        /// This gives the position, whereas Android returns the adapter's id for the selected item.
        /// </summary>
        public long SelectedItemId => _selected;
        public Java.Lang.Object SelectedItem => _selected >= 0 ? _adapter.GetItem(_selected) : null;
        public Java.Lang.Object GetItemAtPosition(int position) => _adapter.GetItem(position);
        public void SetSelection(int position) { if (position >= 0 && position < Count) { _selected = position; QueueSelectionCheck(); } }
        public void SetSelection(int position, bool animate) => SetSelection(position);

        /// <summary>As Android does at layout time: ItemSelected fires once when the selection differs from the last one reported.</summary>
        void QueueSelectionCheck()
        {
            if (_checkQueued) return;
            _checkQueued = true;
            Phone.Post(() =>
            {
                _checkQueued = false;
                if (_selected != _notified && _selected >= 0) { _notified = _selected; RaiseItemSelected(_selected); }
            });
        }

        /// <summary>The text the spinner shows for its selected item.</summary>
        internal string SelectedText => _selected < 0 ? "" : Phone.TextsOf(_adapter.GetView(_selected, null, this));
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context) { }
        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int first, int visible, int total) { View = view; FirstVisibleItem = first; VisibleItemCount = visible; TotalItemCount = total; }
            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }
        public class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollStateChangedEventArgs(ScrollState state) { ScrollState = state; }
            public ScrollState ScrollState { get; }
        }
        public event EventHandler<ScrollEventArgs> Scroll;
        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;
        internal void RaiseScroll(int first, int visible, int total) => Scroll?.Invoke(this, new ScrollEventArgs(this, first, visible, total));
        internal void RaiseScrollState(ScrollState state) => ScrollStateChanged?.Invoke(this, new ScrollStateChangedEventArgs(state));
    }

    public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }

    public class ListView : AbsListView
    {
        IListAdapter _adapter;
        readonly List<View> _rows = new List<View>();
        public ListView(Context context) : base(context) { }
        public int VisibleRows { get; set; } = 10;
        public bool NestedScrollingEnabled { get; set; }
        /// <summary>
        /// Here this rebuilds every row from the adapter and posts a Scroll event. On Android it
        /// only redraws the rows already shown.
        /// </summary>
        public void InvalidateViews() => OnChanged(this, EventArgs.Empty);
        public IListAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null) _adapter.Changed -= OnChanged;
                _adapter = value;
                if (_adapter != null) _adapter.Changed += OnChanged;
                OnChanged(this, EventArgs.Empty);
            }
        }
        public int Count => _adapter?.Count ?? 0;
        public int FirstVisiblePosition { get; private set; }
        /// <summary>
        /// The visible window is the fixed VisibleRows count, not the screen height. For example,
        /// with 25 items and FirstVisiblePosition 20, this gives min(25, 30) - 1 = 24.
        /// </summary>
        public int LastVisiblePosition => Math.Min(Count, FirstVisiblePosition + VisibleRows) - 1;
        public void SetSelection(int position) => FirstVisiblePosition = Math.Max(0, Math.Min(position, Count - 1));
        public void SmoothScrollToPosition(int position) => SetSelection(position);

        void OnChanged(object sender, EventArgs e)
        {
            _rows.Clear();
            // Every row is built at once, with no convertView reuse. Android creates only the
            // visible rows and recycles them as the list scrolls.
            for (int i = 0; i < Count; i++) _rows.Add(_adapter.GetView(i, null, this));
            if (FirstVisiblePosition >= Count) FirstVisiblePosition = Math.Max(0, Count - 1);
            Phone.Post(() => RaiseScroll(FirstVisiblePosition, Math.Min(VisibleRows, Count - FirstVisiblePosition), Count));
        }

        /// <summary>The row view at a position, as the adapter built it.</summary>
        public View GetRow(int position) => position >= 0 && position < _rows.Count ? _rows[position] : null;
        internal IReadOnlyList<View> Rows => _rows;

        /// <summary>The user scrolls so that the given row is the first shown.</summary>
        public void ScrollTo(int first)
        {
            RaiseScrollState(ScrollState.TouchScroll);
            FirstVisiblePosition = Math.Max(0, Math.Min(first, Count - 1));
            RaiseScroll(FirstVisiblePosition, Math.Min(VisibleRows, Count - FirstVisiblePosition), Count);
            RaiseScrollState(ScrollState.Idle);
        }

        public override View FindViewById(int id)
        {
            if (Id == id) return this;
            foreach (var r in _rows) { var v = r.FindViewById(id); if (v != null) return v; }
            return null;
        }
    }

    public class GridView : ListView { public GridView(Context context) : base(context) { } }

    public class SearchView : LinearLayout
    {
        string _query = "";
        public SearchView(Context context) : base(context) { }
        public string Query => _query;
        public string QueryHint { get; set; }
        public bool Iconified { get; set; }
        public void SetQueryHint(string hint) => QueryHint = hint;
        public void SetIconifiedByDefault(bool flag) { }
        public void SetQuery(string query, bool submit)
        {
            if (_query != (query ?? "")) { _query = query ?? ""; QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(_query)); }
            if (submit) QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(_query));
        }
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        public class QueryTextChangeEventArgs : EventArgs
        {
            public QueryTextChangeEventArgs(string text) { NewText = text; }
            public string NewText { get; }
            public bool Handled { get; set; }
        }
        public class QueryTextSubmitEventArgs : EventArgs
        {
            public QueryTextSubmitEventArgs(string query) { Query = query; }
            public string Query { get; }
            public bool Handled { get; set; }
        }
    }
    #endregion

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DateTime DateTime { get; set; } = DateTime.Today;
        public int Year => DateTime.Year;
        public int Month => DateTime.Month - 1;
        public int DayOfMonth => DateTime.Day;
        public long MinDate { get; set; }
        public long MaxDate { get; set; }
        /// <summary>
        /// MinDate and MaxDate are not applied here, so any valid date is kept. The real picker
        /// clamps the date to that range.
        /// </summary>
        public void UpdateDate(int year, int month, int dayOfMonth) => DateTime = new DateTime(year, month + 1, dayOfMonth);
    }
}

namespace Android
{
    /// <summary>The platform's own resources (android.R).</summary>
    public static class Resource
    {
        public static class Layout
        {
            public const int SimpleSpinnerItem = 0x01090008;
            public const int SimpleSpinnerDropDownItem = 0x01090009;
            public const int SimpleListItem1 = 0x01090003;
            public const int SimpleDropDownItem1Line = 0x0109000a;
        }
        public static class Id
        {
            public const int Text1 = 0x01020014;
        }
    }
}

namespace Android.Text
{
    [Flags]
    public enum InputTypes { ClassText = 1, ClassNumber = 2, ClassPhone = 3, NumberFlagDecimal = 0x2000 }
    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text) { Text = text; }
        public IEnumerable<char> Text { get; }
    }
    public class AfterTextChangedEventArgs : EventArgs { }
}
