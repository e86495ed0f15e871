// Stand-in for Android.Widget.AbsSpinner: shows its selected entry; selecting raises ItemSelected when the screen is next laid out.
using Android.Content;
using Android.Util;
using Android.Views;
using AndroidHost;

namespace Android.Widget
{
    public abstract class AbsSpinner : AdapterView<ISpinnerAdapter>
    {
        private int _selected = -1;
        private int _reported = -1;

        protected AbsSpinner(Context context)
            : base(context)
        {
        }

        protected AbsSpinner(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public override int SelectedItemPosition => _selected;

        internal override string ScreenText
        {
            get
            {
                var shown = string.Join(" ", Device.VisibleViews(GetChildAt(0)).OfType<TextView>().Select(t => t.Text).Where(t => t.Length > 0));
                return AndroidHost.ScreenText.Quote(shown) + $" ({_selected + 1}/{Count})";
            }
        }

        internal override IReadOnlyList<View> ScreenRows => null;

        internal override IEnumerable<View> ScreenChildren => Enumerable.Empty<View>();

        public override void SetSelection(int position)
        {
            if (position < 0 || position >= Count)
            {
                throw new ArgumentOutOfRangeException(nameof(position), $"The spinner has {Count} entries.");
            }

            _selected = position;
            RequestLayoutPass();
        }

        internal override void OnAdapterChanged()
        {
            _selected = Count > 0 ? 0 : -1;
            _reported = -1;
        }

        internal override void PerformRowClick(int position) => SetSelection(position);

        internal override void OnLayoutPass()
        {
            if (Count == 0)
            {
                _selected = -1;
            }
            else if (_selected < 0 || _selected >= Count)
            {
                _selected = 0;
            }

            RemoveAllViews();
            if (_selected >= 0)
            {
                AddRow(RawAdapter.GetView(_selected, null, this));
            }

            if (_selected != _reported)
            {
                _reported = _selected;
                if (_selected >= 0)
                {
                    RaiseItemSelected(_selected);
                }
            }
        }
    }
}
