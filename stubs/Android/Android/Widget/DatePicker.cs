// Stand-in for Android.Widget.DatePicker: holds a date within its minimum and maximum.
using Android.Content;
using Android.Util;

namespace Android.Widget
{
    public class DatePicker : FrameLayout
    {
        private DateTime _date = DateTime.Today;
        private long _minDate = new DateTimeOffset(1900, 1, 1, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();
        private long _maxDate = new DateTimeOffset(2100, 12, 31, 0, 0, 0, TimeSpan.Zero).ToUnixTimeMilliseconds();

        public DatePicker(Context context)
            : base(context)
        {
        }

        public DatePicker(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public DateTime DateTime => _date;

        public int Year => _date.Year;

        public int Month => _date.Month - 1;

        public int DayOfMonth => _date.Day;

        public long MinDate
        {
            get => _minDate;
            set
            {
                _minDate = value;
                Clamp();
            }
        }

        public long MaxDate
        {
            get => _maxDate;
            set
            {
                _maxDate = value;
                Clamp();
            }
        }

        internal override string ScreenText => _date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            _date = new DateTime(year, month + 1, dayOfMonth);
            Clamp();
        }

        private void Clamp()
        {
            var min = DateTimeOffset.FromUnixTimeMilliseconds(Math.Max(_minDate, -62135596800000)).LocalDateTime.Date;
            var max = DateTimeOffset.FromUnixTimeMilliseconds(Math.Min(_maxDate, 253402300799999)).LocalDateTime.Date;
            _date = _date < min ? min : _date > max ? max : _date;
        }
    }
}
