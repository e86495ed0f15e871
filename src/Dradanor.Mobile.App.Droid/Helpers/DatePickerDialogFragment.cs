using System;
using Android.App;
using Android.Content;
using Android.OS;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using AndroidX.Fragment.App;

namespace Dradanor.Mobile.App.Droid.Helpers
{
    public class DatePickerDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        private readonly Context _context;
        private DateTime         _date;
        private readonly DatePickerDialog.IOnDateSetListener _listener;
        private DateTime _minDateTime;
        private DateTime _maxDateTime;

        public DatePickerDialogFragment()
        {
        }

        public DatePickerDialogFragment(Context context, DateTime date, DatePickerDialog.IOnDateSetListener listener)
        {
            _context = context;
            _date = date;
            _listener = listener;
            _maxDateTime = DateTime.MaxValue;
            _minDateTime = DateTime.MinValue;
        }

        public DatePickerDialogFragment(Context context, DateTime date, DatePickerDialog.IOnDateSetListener listener, DateTime maxDate, DateTime minimumDate)
        {
            _context = context;
            _date = date;
            _listener = listener;
            _maxDateTime = maxDate;
            _minDateTime = minimumDate;
        }

		public override Dialog OnCreateDialog(Bundle savedState)
		{
            if (_listener == null)
            {
                Dismiss();
                return base.OnCreateDialog(savedState);
            }

            var dpd = new DatePickerDialog(_context, _listener, _date.Year, _date.Month - 1, _date.Day);
            dpd.DatePicker.DescendantFocusability = Android.Views.DescendantFocusability.BlockDescendants;
            var minDate = _maxDateTime.ToUnixTimestamp();
            var selectedDate = dpd.DatePicker.DateTime.ToUnixTimestamp();
            var maxDate = _minDateTime.ToUnixTimestamp();

            ExtensionMethods.LogInfo($"Selected Date: {dpd.DatePicker.DateTime.GetShortDate()}");
            ExtensionMethods.LogInfo($"MaxDate: {minDate}");
            ExtensionMethods.LogInfo($"SelectedDate: {selectedDate}");
            ExtensionMethods.LogInfo($"MinDate: {maxDate}");

            dpd.DatePicker.MaxDate = minDate;
            dpd.DatePicker.MinDate = maxDate;
            return dpd;
		}
	}
}
