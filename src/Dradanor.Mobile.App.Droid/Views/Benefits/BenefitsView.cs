/*
 * Hosts the benefits screen. With active coverage it inflates a pager with one BenefitsFragment
 * tab per available benefit type; without coverage it shows a not-found layout. Tabs load on
 * demand, the first right after the view is created and the others on first selection, by asking
 * the view model for that type's benefits. Tapping a benefit reports analytics and opens its
 * detail, and a change of the view model's ActiveMember recreates the whole activity.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.ViewPager.Widget;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.ViewModels.Benefits;
using Dradanor.Mobile.App.Droid.Views.Base;
using Java.Lang;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Widget;
using AndroidX.Fragment.App;
using MvvmCross.WeakSubscription;

namespace Dradanor.Mobile.App.Droid.Views.Benefits
{
    [MvxFragmentPresentation(typeof(MainView), Resource.Id.content_frame, true)]
    public class BenefitsView : MvxProtectedFragment, ViewPager.IOnPageChangeListener
    {
        private View _view;
        private ViewPager _benefitsPager;
        private BenefitsPagerAdapter _pagerAdapter;
        private Button _inquiryButton;
        private BenefitType _currentBenefitType;
        private IDisposable _propertyChangedToken;
        /// <summary>
        /// Null if the bound view model is of another type.
        /// </summary>
        public BenefitsViewModel BenefitsViewModel => ViewModel as BenefitsViewModel;

        public override string Title => "Benefits";

        public BenefitsView()
        {
            RetainInstance = false;
            ScreenName = "Benefits Fragment";
        }

        /// <summary>
        /// Tabs are added as Medical, Dental, Vision, and _currentBenefitType takes the first one
        /// present. For example, dental and vision alone give two tabs with Dental current. With no
        /// benefits it stays Default and no adapter is created.
        /// </summary>
        private void SetupFragments()
        {
            _currentBenefitType = BenefitType.Default;
            var fragmentList = new List<Fragment>();
            if (BenefitsViewModel.HasHealthBenefits)
            {
                fragmentList.Add(CreateBenefitsFragment(BenefitType.Medical));
                _currentBenefitType = BenefitType.Medical;
            }
            if (BenefitsViewModel.HasDentalBenefits)
            {
                fragmentList.Add(CreateBenefitsFragment(BenefitType.Dental));
                if (_currentBenefitType == BenefitType.Default)
                {
                    _currentBenefitType = BenefitType.Dental;
                }
            }
            if (BenefitsViewModel.HasVisionBenefits)
            {
                fragmentList.Add(CreateBenefitsFragment(BenefitType.Vision));
                if (_currentBenefitType == BenefitType.Default)
                {
                    _currentBenefitType = BenefitType.Vision;
                }
            }
            if (fragmentList.Any())
            {
                _pagerAdapter = new BenefitsPagerAdapter(ChildFragmentManager, fragmentList.ToArray());
            }
        }

        private BenefitsFragment CreateBenefitsFragment(BenefitType type)
        {
            return new BenefitsFragment(type, this);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The token is kept in a field so the weak subscription stays alive as long as this
            // view.
            _propertyChangedToken = BenefitsViewModel.WeakSubscribe(PropertyChanged);
            if (BenefitsViewModel.HasActiveCoverage)
            {
                _view = this.BindingInflate(Resource.Layout.benefits_view, null);
                SetupFragments();
                _benefitsPager = _view.FindViewById<ViewPager>(Resource.Id.benefits_pager);
                // A limit of 2 keeps up to two pages on each side of the current one, so none of
                // the three possible tabs is destroyed while swiping.
                _benefitsPager.OffscreenPageLimit = 2;
                _benefitsPager.Adapter = _pagerAdapter;
                _benefitsPager.AddOnPageChangeListener(this);
                _inquiryButton = _view.FindViewById<Button>(Resource.Id.secure_inquiry_button);
                _inquiryButton.Click += AnalyticsButtonHandler;
            }
            else
            {
                _view = this.BindingInflate(Resource.Layout.idcard_info_notfound, null);
            }
            // Runs for both layouts, so the progress dialog follows IsBusy even without coverage.
            SetupDefaultBindings(inflater);
            return _view;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Only the first tab loads up front; OnPageSelected loads the rest.
            if (_pagerAdapter != null && _pagerAdapter.Count > 0)
            {
                if (_pagerAdapter.GetItem(0) is BenefitsFragment healthFragment)
                {
                    await LoadFragment(healthFragment);
                }
            }
        }

        private void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Switching the active member rebuilds the activity, so the tabs are set up again for
            // the new member.
            if (e.PropertyName == nameof(BenefitsViewModel.ActiveMember))
                Activity?.Recreate();
        }

        public void ShowBenefitDetail(BenefitSubCategory item, BenefitType type) 
        {
            // A null item sends no analytics and does not navigate.
            if (item != null)
            {
                SendAnalyticsEvent(BenefitsViewModel.GeneralPresenter.AnalyticsSelectionChanged, BenefitsViewModel.GeneralPresenter.AnalyticsBenefitSelected, item.Name);
                BenefitsViewModel.ShowBenefitsDetail(item.ProductPrefix, item.SummaryType, type);
            }
        }

        public void OnPageScrollStateChanged(int state)
        {

        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
           
        }

        public async void OnPageSelected(int position)
        {
            string.Format("Tab {0} Selected", position).LogInfo();
            // Tabs that already show data are not fetched again; BenefitsFragment.ReloadFragment
            // resets IsLoaded.
            if (!(_pagerAdapter.GetItem(position) is BenefitsFragment fragment) || fragment.IsLoaded)
            {
                return;
            }

            await LoadFragment(fragment);
        }

        public async Task LoadFragment(BenefitsFragment fragment)
        {
            // This only starts the fetch; the fragment fills its list when a matching
            // BenefitsLoadedMessage arrives for its Type.
            await BenefitsViewModel.GetBenefits(fragment.Type);
        }
    }
}
