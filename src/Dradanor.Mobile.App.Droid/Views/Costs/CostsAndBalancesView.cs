/*
 * Hosts the costs-and-balances screen. It shows either a no-coverage layout, when there is no
 * active member or no active coverage, or a ViewPager with one CostAndBalancesFragment for each
 * benefit the member has, added in the order medical, dental, vision. Data is loaded lazily: the
 * first page is requested while the view is built, and each later page when it is selected and not
 * yet loaded. Every request goes through ViewModel.GetCostAndBalances, and its result reaches the
 * child fragments as a message. A change of the view model's ActiveMember recreates the whole
 * activity.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Dradanor.Mobile.App.Core.ViewModels.CostsAndBalances;
using Dradanor.Mobile.App.Droid.Helpers;
using Dradanor.Mobile.App.Droid.Views;
using Dradanor.Mobile.App.Droid.Views.Base;
using Dradanor.Mobile.App.Droid.Views.Costs;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using MvvmCross.WeakSubscription;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace Dradanor.Mobile.App.Droid.Views.Costs
{
	public class CostsAndBalancesView : MvxProtectedFragment, ViewPager.IOnPageChangeListener
	{
		private readonly string _identifier;
		private View _view;
		private ViewPager _costAndBalancesPager;
		private CostAndBalancesPagerAdapter _pagerAdapter;
		private IDisposable _propertyChangedToken;
		private CostsAndBalancesViewModel _viewModel;
		/// <summary>
		/// Casts base.ViewModel once and caches it. It is null if the bound view model has another
		/// type.
		/// </summary>
		public new CostsAndBalancesViewModel ViewModel => _viewModel ?? (_viewModel = base.ViewModel as CostsAndBalancesViewModel);

		public override string Title
		{
			get
			{
				return "Cost and Balances";
			}
		}

		public CostsAndBalancesView()
		{
			RetainInstance = false;
			_identifier = Guid.NewGuid().ToString();
			ScreenName = "Cost and Balances View Fragment";
		}

        public override void OnDestroy()
        {
            base.OnDestroy();

			_pagerAdapter = null;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			ExtensionMethods.LogInfo("CB View CreateView: " + _identifier);
			base.OnCreateView(inflater, container, savedInstanceState);
			// The token is kept in a field so the weak subscription stays alive while the fragment
			// does.
			_propertyChangedToken = ViewModel.WeakSubscribe(PropertyChanged);

			// This early return skips the pager and SetupDefaultBindings entirely.
			if (ViewModel.AppSession.ActiveMember == null || !ViewModel.AppSession.ActiveMember.HasActiveCoverage)
			{
				_view = this.BindingInflate(Resource.Layout.fragment_costsandbalances_no_coverage, null);
				return _view;
			}

			_view = this.BindingInflate(Resource.Layout.fragment_costsandbalances, null);

			var fragments = new List<Fragment>();
			if (ViewModel.AppSession.ActiveMember.HasHealthBenefits)
			{
				var medical = new CostAndBalancesFragment(BenefitType.Medical, this);
				fragments.Add(medical);
			}
			if (ViewModel.AppSession.ActiveMember.HasDentalBenefits)
			{
				var dental = new CostAndBalancesFragment(BenefitType.Dental, this);
				fragments.Add(dental);
			}
			if (ViewModel.AppSession.ActiveMember.HasVisionBenefits)
			{
				var vision = new CostAndBalancesFragment(BenefitType.Vision, this);
				fragments.Add(vision);
			}

			// With no benefits the adapter stays null, so the pager is given no adapter.
			if (fragments.Any())
			{
				_pagerAdapter = new CostAndBalancesPagerAdapter(ChildFragmentManager, fragments.ToArray());

				// The first page is requested here; other pages wait for OnPageSelected.
				LoadFragment(fragments[0] as CostAndBalancesFragment);
			}

			_costAndBalancesPager = _view.FindViewById<ViewPager>(Resource.Id.fragment_costsandbalances_viewpager);
			// Two pages on each side stay alive, so with at most three tabs every fragment is
			// kept.
			_costAndBalancesPager.OffscreenPageLimit = 2;
			_costAndBalancesPager.Adapter = _pagerAdapter;
			_costAndBalancesPager.AddOnPageChangeListener(this);

			_view.FindViewById<PagerTabStrip>(Resource.Id.fragment_costsandbalances_pager_tabs);

			SetupDefaultBindings(inflater);

			return _view;
		}

		public override void OnViewCreated(View view, Bundle savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);
			ExtensionMethods.LogInfo("********* CB OnViewCreated : " + _identifier);
		}

		public override void OnViewStateRestored(Bundle savedInstanceState)
		{
			base.OnViewStateRestored(savedInstanceState);
			ExtensionMethods.LogInfo("********* CB OnViewStateRestored : " + _identifier);
		}

		private void PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Recreating the activity rebuilds the tabs for the newly active member.
			if (e.PropertyName == nameof(ViewModel.ActiveMember))
				Activity?.Recreate();
		}

		#region ViewPager Members
		public void OnPageScrollStateChanged(int state)
		{
		}

		public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
		{
		}

		public void OnPageSelected(int position)
		{
			ExtensionMethods.LogInfo($"Tab {position} Selected");

			// The IsLoaded check stops a second fetch when the user returns to a tab that has
			// already loaded.
			var page = _pagerAdapter.GetItem(position) as CostAndBalancesFragment;
			if (page == null || page.IsLoaded) return;

			LoadFragment(page);
		}
		#endregion

		public void LoadFragment(CostAndBalancesFragment fragment)
		{
			// The fragment supplies only its Type, and the loaded costs come back by message.
			ViewModel.GetCostAndBalances(fragment.Type);
		}

		public class CostAndBalancesPagerAdapter : FragmentPagerAdapter
		{
			private readonly Fragment[] _fragments;

			/// <summary>
			/// BehaviorSetUserVisibleHint selects the pager's older visibility behaviour. The array
			/// is kept as given and defines both the page order and the page count.
			/// </summary>
			public CostAndBalancesPagerAdapter(FragmentManager fm, params Fragment[] fragments) : base(fm, FragmentPagerAdapter.BehaviorSetUserVisibleHint)
			{
				_fragments = fragments;
			}

			public override int Count => _fragments.Length;

			public override Fragment GetItem(int position)
			{
				return _fragments[position];
			}

			public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
			{
				// Titles come from each fragment's Title. Any other fragment type gets a one-based
				// fallback title, for example "Tab 2" at position 1.
				return _fragments[position] is CostAndBalancesFragment ? new Java.Lang.String((_fragments[position] as CostAndBalancesFragment).Title) : new Java.Lang.String($"Tab {position + 1}");
			}
		}
	}
}
