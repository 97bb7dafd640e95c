using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// Adapter for a district's thanas: each row's check box shows and sets the thana's
    /// _has_access.
    /// </summary>
    public class LT_Adapter_Loc_Permission : ArrayAdapter
    {
        Context c;
        List<BO.LT_User_Location_BO> _lists;
        int resource;
        LayoutInflater inflater;
        int Option;

        public LT_Adapter_Loc_Permission(Context context, int resource, List<BO.LT_User_Location_BO> _lists, int Option) : base(context, resource, _lists)
        {
            c = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }

        public override long GetItemId(int position)
        {
            return position;
        }
        public override int Count
        {
            get { return _lists.Count; }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            BO.LT_User_Location_BO lst = _lists[position];
            if (inflater == null)
            {
                inflater = (LayoutInflater)c.GetSystemService(Context.LayoutInflaterService);
            }
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);
                // One handler per row view, attached when it is made: a reused row writes to the
                // thana its tag names now.
                CheckBox chk = _view.FindViewById<CheckBox>(Resource.Id.chk_access);
                chk.CheckedChange += (s, e) => { _lists[(int)chk.Tag]._has_access = e.IsChecked; };
            }

            _view.FindViewById<TextView>(Resource.Id.tv_thana_name).Text = lst._name;
            CheckBox chk_access = _view.FindViewById<CheckBox>(Resource.Id.chk_access);
            chk_access.Tag = position;
            chk_access.Checked = lst._has_access;

            return _view;
        }
    }
}
