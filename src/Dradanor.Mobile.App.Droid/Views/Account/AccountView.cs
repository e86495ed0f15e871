/*
 * Account screen fragment that chooses one of two layouts depending on whether the member's
 * account is active. On resume, the active layout is adjusted: the other-plans header and dividers
 * are hidden when there are no other contracts, and the subscriber name is greyed out when
 * coverage is inactive. As a protected fragment, it publishes a go-home message when no user is
 * logged in.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using Dradanor.Mobile.App.Core.ViewModels.Account;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Dradanor.Mobile.App.Droid.Views.Account
{
    public class AccountView : MvxProtectedFragment
    {
        private AccountViewModel _viewModel;
        private View _view;

        /// <summary>
        /// Casts the framework view model once and caches it; a failed cast yields null and is
        /// retried on the next access.
        /// </summary>
        public AccountViewModel ViewModel => _viewModel ??= base.ViewModel as AccountViewModel;
        public override string Title => "My Account";

        public AccountView()
        {
            // Keeps this fragment instance, and with it the cached _view and view model, across
            // configuration changes such as rotation.
            RetainInstance = true;
            ScreenName = "Account Fragment";
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            SetupDefaultBindings(inflater);

            // Inactive accounts get fragment_account_no_insurance and active ones get
            // fragment_account. The choice is made only when the view is created, so a change in
            // status shows only after the view is recreated.
            _view = !ViewModel.IsActiveAccount ?
                this.BindingInflate(Resource.Layout.fragment_account_no_insurance, null) :
                this.BindingInflate(Resource.Layout.fragment_account, null);

            return _view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // _progressDialog belongs to the base fragment; it is hidden once the view exists.
            _progressDialog.Visible = false;
        }

        public override void OnResume()
        {
            base.OnResume();

            // The lookups below are done only for the fragment_account layout, so the no-insurance
            // layout returns here.
            if (!ViewModel.IsActiveAccount)
                return;

            // With no other contracts, the other-plans header and both dividers are set to Gone,
            // so they take no space in the layout.
            if (!ViewModel.HasOtherContracts)
            {
                var llOtherPlans = _view.FindViewById<LinearLayout>(Resource.Id.llAFC_OtherPlansHeader);
                var llOverviewDivider = _view.FindViewById<LinearLayout>(Resource.Id.llAFV_OverviewDivider);
                var viewOtherPlansDivider = _view.FindViewById<View>(Resource.Id.vAFC_OtherPlansDivider);

                llOtherPlans.Visibility = ViewStates.Gone;
                llOverviewDivider.Visibility = ViewStates.Gone;
                viewOtherPlansDivider.Visibility = ViewStates.Gone;
            }

            // The match ignores case, so "INACTIVE" or "inactive" also grey out the name.
            if (ViewModel.MemberSummary.CoverageStatus.Equals("Inactive", System.StringComparison.InvariantCultureIgnoreCase))
            {
                var tvSubscriberName = _view.FindViewById<TextView>(Resource.Id.tvAFC_SubscriberName);
                tvSubscriberName.SetTextColor(new Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.light_gray)));
            }
        }
    }
}
