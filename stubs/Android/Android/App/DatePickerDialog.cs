// Stand-in for Android.App.DatePickerDialog: a date picker with OK (reports the date to the listener) and Cancel.
using Android.Content;
using Android.Widget;

namespace Android.App
{
    public class DatePickerDialog : AlertDialog
    {
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth)
            : base(context)
        {
            DatePicker = new DatePicker(context);
            DatePicker.SetIdFromXml("@android:id/datePicker");
            DatePicker.UpdateDate(year, month, dayOfMonth);
            SetView(DatePicker);
            // The button labels are fixed English text here, whereas Android takes them from the
            // device's localized system strings.
            SetButton("OK", (s, e) => listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
            SetButton2("Cancel", null);
        }

        public interface IOnDateSetListener
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }

        public DatePicker DatePicker { get; }
    }
}
