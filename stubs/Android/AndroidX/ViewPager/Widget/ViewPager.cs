// Stand-in for AndroidX.ViewPager.Widget.ViewPager: pages from its adapter (the current one and its neighbours are created when the
// screen is next laid out); only the current page is on screen; the host picks a page by position.
using Android.Content;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager.Widget
{
    public class ViewPager : ViewGroup
    {
        private readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
        private readonly Dictionary<int, View> _pages = new Dictionary<int, View>();
        private PagerAdapter _adapter;
        private int _currentItem;

        public ViewPager(Context context)
            : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public interface IOnPageChangeListener
        {
            void OnPageScrollStateChanged(int state);

            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);

            void OnPageSelected(int position);
        }

        /// <summary>
        /// Values below 1 are kept as set here, while AndroidX raises them to 1.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                foreach (var page in _pages.Values)
                {
                    RemoveView(page);
                }

                _pages.Clear();
                _adapter = value;
                _currentItem = 0;
                RequestLayoutPass();
            }
        }

        public int CurrentItem
        {
            get => _currentItem;
            set
            {
                var count = _adapter?.Count ?? 0;
                // Out-of-range positions throw here, unlike AndroidX, which clamps them to the
                // first or last page and ignores the call without an adapter.
                if (value < 0 || value >= count)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), $"The pager has {count} pages.");
                }

                if (value == _currentItem)
                {
                    return;
                }

                _currentItem = value;
                foreach (var listener in _listeners.ToList())
                {
                    listener.OnPageSelected(value);
                }

                RequestLayoutPass();
            }
        }

        internal override string ScreenText => _adapter == null || _adapter.Count == 0 ? null : $"(page {_currentItem + 1} of {_adapter.Count})";

        internal override IEnumerable<View> ScreenChildren =>
            base.ScreenChildren.Where(v => !_pages.ContainsValue(v) || (_pages.TryGetValue(_currentItem, out var current) && current == v));

        internal IEnumerable<string> Titles => Enumerable.Range(0, _adapter?.Count ?? 0).Select(i => _adapter.GetPageTitleFormatted(i)?.ToString() ?? string.Empty);

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Add(listener);

        internal override void OnLayoutPass()
        {
            var count = _adapter?.Count ?? 0;
            for (var i = Math.Max(0, _currentItem - OffscreenPageLimit); i <= Math.Min(count - 1, _currentItem + OffscreenPageLimit); i++)
            {
                if (!_pages.ContainsKey(i))
                {
                    var page = _adapter.InstantiatePage(this, i);
                    _pages[i] = page;
                    if (page != null && page.ParentGroup == null)
                    {
                        AddView(page);
                    }
                }
            }
        }
    }
}
