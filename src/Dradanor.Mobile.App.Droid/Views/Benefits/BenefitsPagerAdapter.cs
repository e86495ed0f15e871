/*
 * Serves a fixed array of fragments as ViewPager pages in the given order, taking each title from
 * BenefitsFragment.Title or using a 1-based fallback.
 */
using AndroidX.Fragment.App;
using Java.Lang;
using String = Java.Lang.String;

namespace Dradanor.Mobile.App.Droid.Views.Benefits
{
    internal class BenefitsPagerAdapter : FragmentPagerAdapter
    {
        private readonly Fragment[] _fragments;
        /// <summary>
        /// BehaviorSetUserVisibleHint keeps the user-visible-hint lifecycle for pages.
        /// </summary>
        public BenefitsPagerAdapter(FragmentManager fm, params Fragment[] fragments) : base(fm, FragmentPagerAdapter.BehaviorSetUserVisibleHint)
        {
            _fragments = fragments;
        }
        public override int Count => _fragments.Length;
        public override Fragment GetItem(int position)
        {
            return _fragments[position];
        }
        public override ICharSequence GetPageTitleFormatted(int position)
        {
            if (_fragments[position] is BenefitsFragment benefitsFragment)
            {
                return new String(benefitsFragment.Title);
            }
            // Example: a non-benefits fragment at position 0 is titled "Tab 1".
            return new String(string.Format("Tab {0}", position + 1));
        }
    }
}
