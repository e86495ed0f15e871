/*
 * Hosts an Android DatePickerDialog inside an AndroidX DialogFragment, opening on a given date and
 * limited to a given range. The constructors store the context, start date, date-set listener and
 * bounds; OnCreateDialog later builds the dialog from them. It converts the bounds with
 * ToUnixTimestamp, logs them and applies them to the picker. When no listener was supplied, the
 * fragment dismisses itself instead of showing a picker.
 */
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

        /// <summary>
        /// Leaves _listener null, so OnCreateDialog dismisses the fragment rather than building a
        /// picker.
        /// </summary>
        public DatePickerDialogFragment()
        {
        }

        /// <summary>
        /// Without explicit bounds the range runs from DateTime.MinValue to DateTime.MaxValue.
        /// </summary>
        public DatePickerDialogFragment(Context context, DateTime date, DatePickerDialog.IOnDateSetListener listener)
        {
            _context = context;
            _date = date;
            _listener = listener;
            _maxDateTime = DateTime.MaxValue;
            _minDateTime = DateTime.MinValue;
        }

        /// <summary>
        /// The maximum date comes before the minimum date in the parameter list.
        /// </summary>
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
            // There is nothing to report a chosen date to, so the fragment closes and returns the
            // base dialog.
            if (_listener == null)
            {
                Dismiss();
                return base.OnCreateDialog(savedState);
            }

            // DatePickerDialog takes zero-based months, so a March date (Month 3) is passed as 2.
            var dpd = new DatePickerDialog(_context, _listener, _date.Year, _date.Month - 1, _date.Day);
            // BlockDescendants stops the picker's child views from taking focus.
            dpd.DatePicker.DescendantFocusability = Android.Views.DescendantFocusability.BlockDescendants;
            var maxDate = _maxDateTime.ToUnixTimestamp();
            // This value is only logged; it is not applied to the picker.
            var selectedDate = dpd.DatePicker.DateTime.ToUnixTimestamp();
            var minDate = _minDateTime.ToUnixTimestamp();

            ExtensionMethods.LogInfo($"Selected Date: {dpd.DatePicker.DateTime.GetShortDate()}");
            ExtensionMethods.LogInfo($"MaxDate: {maxDate}");
            ExtensionMethods.LogInfo($"SelectedDate: {selectedDate}");
            ExtensionMethods.LogInfo($"MinDate: {minDate}");

            // The bounds are set on the picker after construction, using the converted timestamps
            // computed above.
            dpd.DatePicker.MaxDate = maxDate;
            dpd.DatePicker.MinDate = minDate;
            return dpd;
		}
	}
}
