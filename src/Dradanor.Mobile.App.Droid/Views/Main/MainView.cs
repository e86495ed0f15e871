/*
 * Main activity that holds a navigation drawer and a content frame whose fragment is swapped for
 * each section. On creation it fills the drawer from a menu adapter and subscribes to member
 * summary updates. It shows the home section on a fresh start, then loads service availability to
 * update the menu buttons. Login and member summary messages rebuild the menu, and the
 * navigate-home message shows home again. On resume the custom presenter can show a pending
 * section, and the up button toggles the drawer.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.Core.View;
using AndroidX.DrawerLayout.Widget;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Providers;
using Dradanor.Mobile.App.Core.ViewModels;
using Dradanor.Mobile.App.Droid.Helpers;
using Dradanor.Mobile.App.Droid.Helpers.Factories;
using Dradanor.Mobile.App.Droid.Interfaces;
using Dradanor.Mobile.App.Droid.Views.Base;
using Dradanor.Mobile.App.Droid.Views.Home;
using MvvmCross;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Droid.Views.Main
{
    [Activity(Label = "DRADANOR", Name = "dradanor.mobile.app.droid.views.main.MainView")]
    public class MainView : BaseView<MainViewModel>, ISavedDoctorHandler
    {
        private DrawerLayout _drawer;
        private MenuAdapter _menuAdapter;
        /// <summary>
        /// The token is held in a field so the subscription stays alive while the activity does.
        /// MvvmCross messenger subscriptions are weak by default.
        /// </summary>
        private MvxSubscriptionToken _memberSummaryToken;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_main);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            _drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            var menuList = FindViewById<MvxListView>(Resource.Id.left_drawer);
            _menuAdapter = new MenuAdapter(this, (IMvxAndroidBindingContext)BindingContext);
            menuList.Adapter = _menuAdapter;
            menuList.ItemClick += (sender, args) => _drawer.CloseDrawers();
            _memberSummaryToken = Mvx.IoCProvider.Resolve<IMvxMessenger>().SubscribeOnMainThread<MemberSummaryUpdatedMessage>(HandleMemberSummaryUpdated);

            // A non-null bundle means the activity is being recreated and its fragments are
            // restored, so home is shown only on a first start.
            if (bundle == null)
            {
                ShowSection(BaseViewModel.Section.Home, null);
            }

            await ViewModel.GetServiceAvailabilityModel();
            // After availability loads, the drawer buttons are updated. If the fragment in the
            // content frame is the home view, its service-down message is refreshed too.
            _menuAdapter.UpdateButtonsForServiceAvailability(ViewModel.ServiceAvailabilityModel);
            (SupportFragmentManager.FindFragmentById(Resource.Id.content_frame) as HomeView)?.UpdateServiceDownMessage();
        }

        protected override void OnResume()
        {
            base.OnResume();
            Mvx.IoCProvider.Resolve<ICustomPresenter>().ShowPendingSection(this);
        }

        public void ShowSection(BaseViewModel.Section section, IMvxViewModel viewModel)
        {
            // The factory gets the current fragment. When it returns null, the current fragment
            // stays in place.
            var fragment = CustomPresenterFactory.CreateView(section, SupportFragmentManager.FindFragmentById(Resource.Id.content_frame));
            if (fragment == null)
            {
                return;
            }

            // A supplied view model replaces the fragment's own; otherwise the fragment keeps what
            // the factory gave it.
            if (viewModel != null)
            {
                fragment.ViewModel = viewModel;
            }

            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment).Commit();
        }

        public void ShowSavedProvider(ProviderModel provider)
        {
            ViewModel.ShowSavedProvider(provider);
        }

        protected override void HandleLogin(LoggedInMessage obj)
        {
            base.HandleLogin(obj);
            ViewModel.RebuildMenu(obj.LoggedIn);
            // The adapter is null until OnCreate sets it, and the notify is skipped then.
            _menuAdapter?.NotifyDataSetChanged();
        }

        private void HandleMemberSummaryUpdated(MemberSummaryUpdatedMessage obj)
        {
            ViewModel.RebuildMenu(ViewModel.AppSession.LoggedIn);
            _menuAdapter?.NotifyDataSetChanged();
        }

        protected override void HandleNavigateHome(NavigateHomeMessage obj)
        {
            ShowSection(BaseViewModel.Section.Home, null);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only the up button is handled here. It toggles the drawer at the start edge and
            // returns true to consume the event.
            if (item.ItemId != Android.Resource.Id.Home)
            {
                return base.OnOptionsItemSelected(item);
            }

            if (_drawer.IsDrawerOpen(GravityCompat.Start))
            {
                _drawer.CloseDrawer(GravityCompat.Start);
            }
            else
            {
                _drawer.OpenDrawer(GravityCompat.Start);
            }

            return true;
        }
    }
}
