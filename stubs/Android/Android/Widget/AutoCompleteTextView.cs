// Stand-in for Android.Widget.AutoCompleteTextView: while focused and edited, shows its adapter's rows as suggestions the host can pick.
using Android.Content;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class AutoCompleteTextView : EditText
    {
        private IListAdapter _adapter;
        private List<View> _rows;
        private bool _dismissed = true;

        public AutoCompleteTextView(Context context)
            : base(context)
        {
        }

        public AutoCompleteTextView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;

        public IListAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter is BaseAdapter old)
                {
                    old.Changed -= DataSetChanged;
                }

                _adapter = value;
                if (value is BaseAdapter adapter)
                {
                    adapter.Changed += DataSetChanged;
                }

                _rows = null;
            }
        }

        // The suggestion rows, while the drop-down shows (the field has focus, text, and the adapter has items).
        internal override IReadOnlyList<View> ScreenRows
        {
            get
            {
                // Every adapter row shows once one character is typed. Android filters the adapter
                // through its Filter and waits for the threshold, which is two characters by
                // default.
                var showing = !_dismissed && _adapter?.Count > 0 && Text.Length > 0 && Context?.FindActivity()?.FocusedView == this;
                if (!showing)
                {
                    return null;
                }

                return _rows ??= Enumerable.Range(0, _adapter.Count).Select(i => _adapter.GetView(i, null, null)).Where(v => v != null).ToList();
            }
        }

        internal void PickSuggestion(int position)
        {
            if (ScreenRows == null || position < 0 || position >= _adapter.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(position), $"No suggestion {position} is showing.");
            }

            var row = _rows[position];
            var id = _adapter.GetItemId(position);
            var item = _adapter is ArrayAdapter array ? array.ItemAt(position) : _adapter.GetItem(position);
            Text = item?.ToString() ?? string.Empty;
            _dismissed = true;
            ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, row, position, id));
        }

        internal override void OnTextChanged()
        {
            _dismissed = false;
            _rows = null;
        }

        private void DataSetChanged() => _rows = null;
    }
}
