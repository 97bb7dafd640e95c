using Android.Content;
using Android.Views;
using Android.Widget;
using System.Collections.Generic;

namespace ERP
{
    /// <summary>
    /// Spinner adapter over a master list: each row shows the item's _Name, so a spinner position
    /// indexes the list it was loaded from.
    /// </summary>
    public class SpinnerAdapterCommon : BaseAdapter<BO.Master_BO>
    {
        private readonly Context c;
        private readonly List<BO.Master_BO> _lists;

        public SpinnerAdapterCommon(Context context, List<BO.Master_BO> _lists)
        {
            c = context;
            this._lists = _lists;
        }

        public override BO.Master_BO this[int position] => _lists[position];
        public override int Count => _lists.Count;
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            if (_view == null)
            {
                _view = LayoutInflater.From(c).Inflate(Android.Resource.Layout.SimpleSpinnerItem, parent, false);
            }
            ((TextView)_view).Text = _lists[position]._Name;
            return _view;
        }
    }
}
