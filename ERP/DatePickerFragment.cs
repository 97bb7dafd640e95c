using Android.App;
using Android.OS;
using System;

namespace ERP
{
    /// <summary>
    /// Shows a DatePickerDialog at the given date and reports the picked date to the listener.
    /// </summary>
    public class DatePickerFragment : DialogFragment
    {
        private readonly Activity _activity;
        private readonly DateTime _date;
        private readonly DatePickerDialog.IOnDateSetListener _listener;

        public DatePickerFragment(Activity activity, DateTime date, DatePickerDialog.IOnDateSetListener listener)
        {
            _activity = activity;
            _date = date;
            _listener = listener;
        }

        public override Dialog OnCreateDialog(Bundle savedState)
        {
            // DatePickerDialog months are zero-based.
            return new DatePickerDialog(_activity, _listener, _date.Year, _date.Month - 1, _date.Day);
        }
    }
}
