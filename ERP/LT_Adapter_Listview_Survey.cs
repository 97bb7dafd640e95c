/*
 * Shows survey records as rows, each listing five numbered questions with the recorded answer
 * names. GetView inflates a row only when no recycled view is passed in, and caches its text views
 * in a ViewHolder tagged under the tv_report_date id. It then fills the texts from the record at
 * that position. Questions 4 and 5 are shown only when the third answer's id is the string "1".
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System;
using System.Collections.Generic;

namespace ERP
{
    public class LT_Adapter_Listview_Survey : ArrayAdapter
    {
        Context c;
        List<BO.Survey_BO> _lists;
        int resource;
        LayoutInflater inflater;
        int Option = 0;
        public LT_Adapter_Listview_Survey(Context context, int resource, List<BO.Survey_BO> _lists, int Option)
               : base(context, resource, _lists)
        {
            this.c = context;
            this.resource = resource;
            this._lists = _lists;
            this.Option = Option;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// The row count is read directly from the list given to the constructor.
        /// </summary>
        public override int Count
        {
            get { return _lists.Count; }
        }

        public override View GetView(int position, View _view, ViewGroup parent)
        {
            ViewHolder h = null;

            if (inflater == null)
            {
                inflater = (LayoutInflater)c.GetSystemService(Context.LayoutInflaterService);
            }

            // A new row is inflated only when no recycled view is given. Its text views are found
            // once and kept in the holder for every later bind.
            if (_view == null)
            {
                _view = inflater.Inflate(resource, parent, false);

                h = new ViewHolder();

                h.tv_date = _view.FindViewById<TextView>(Resource.Id.tv_report_date);
                h.tv_serial = _view.FindViewById<TextView>(Resource.Id.tv_serial);

                h.tv_SASSO_Chicken_YESNO = _view.FindViewById<TextView>(Resource.Id.tv_SASSO_Chicken_YESNO);
                h.tv_Poultry_Training_YESNO = _view.FindViewById<TextView>(Resource.Id.tv_Poultry_Training_YESNO);
                h.tv_Keep_Poultry_YESNO = _view.FindViewById<TextView>(Resource.Id.tv_Keep_Poultry_YESNO);
                h.tv_poultry_type = _view.FindViewById<TextView>(Resource.Id.tv_poultry_type);
                h.tv_poultry_impact = _view.FindViewById<TextView>(Resource.Id.tv_poultry_impact);
                h.tv_entry_by = _view.FindViewById<TextView>(Resource.Id.tv_entry_by);

                // The tv_report_date resource id serves as the tag key, since keyed tags require
                // an application resource id.
                _view.SetTag(Resource.Id.tv_report_date, h);

            }

            // Reading the holder back here works for both newly inflated and recycled rows.
            h = (ViewHolder)_view.GetTag(Resource.Id.tv_report_date);

            BO.Survey_BO _survey = _lists[position];

            h.tv_date.Text = _survey._date;
            // The serial is one-based: position 0 shows "1".
            h.tv_serial.Text = (position + 1).ToString();

            // Each line is a fixed question text followed by the stored answer name, not its id.
            h.tv_SASSO_Chicken_YESNO.Text = "1) Umeshawahi kusikia kuhusu kuku aina ya sasso? : " + _survey._SASSO_Chicken_YESNO_Name;
            h.tv_Poultry_Training_YESNO.Text = "2) Je unafahamu kuhusu kituo cha mafunzo ya ufugaji wa kuku cha Valvotra? : " + _survey._Poultry_Training_YESNO_Name;
            h.tv_Keep_Poultry_YESNO.Text = "3) Je unajishughulisha na ufugaji wa kuku? : " + _survey._Keep_Poultry_YESNO_Name;
            h.tv_poultry_type.Text = "4) Kama ni ndio, ni aina gani ya kuku? : " + _survey._Poultry_Type_Name;
            h.tv_poultry_impact.Text = "5) Kama ni ndio, imekuletea mabadiliko ya aina yeyote? : " + _survey._Poultry_Impact_Name;
            h.tv_entry_by.Text = "Survey By : " + _survey._unm;
            // Both follow-up lines are hidden first, so a recycled row that showed them for an
            // earlier record does not keep them. They become visible again only when
            // _Keep_Poultry_YESNO_ID equals "1". For example, an id of "0" or null leaves both
            // lines hidden.
            h.tv_poultry_type.Visibility = ViewStates.Gone;
            h.tv_poultry_impact.Visibility = ViewStates.Gone;

            if (_survey._Keep_Poultry_YESNO_ID == "1")
            {
                h.tv_poultry_type.Visibility = ViewStates.Visible;
                h.tv_poultry_impact.Visibility = ViewStates.Visible;
            }

            return _view;

        }        

        /// <summary>
        /// Caches one row's text views. It extends Java.Lang.Object so it can be stored on the row
        /// with SetTag.
        /// </summary>
        class ViewHolder : Java.Lang.Object
        {
            public TextView tv_date;
            public TextView tv_serial;

            public TextView tv_SASSO_Chicken_YESNO;
            public TextView tv_Poultry_Training_YESNO;
            public TextView tv_Keep_Poultry_YESNO;
            public TextView tv_poultry_type;
            public TextView tv_poultry_impact;
            public TextView tv_entry_by;
        }
    }
}
