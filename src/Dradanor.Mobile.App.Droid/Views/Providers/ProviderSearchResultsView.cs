/*
 * Shows provider search results one page at a time, with previous and next buttons and a Refine
 * menu item built from the view model's current facets. The menu is rebuilt whenever this view
 * model reports its data as loaded. Refine and clear-refinement messages are subscribed only
 * between resume and pause. A refine message closes any open refine dialog and may open a new one.
 * A clear message either opens the filter dialog or clears one or all facets and reruns the search
 * through Refine.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.ViewModels.Providers;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Droid.Views.Providers
{
    [Activity(Label = "Search Results", Name = "dradanor.mobile.app.droid.views.providers.ProviderSearchResultsView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]
    public class ProviderSearchResultsView : BaseView<ProviderSearchResultsViewModel>
    {
        private MvxSubscriptionToken _refineToken;
        private MvxSubscriptionToken _clearRefinementToken;
        private AlertDialog _refineDialog;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_providersearchresults);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            FindViewById<Button>(Resource.Id.providerresults_previous).Click += async (sender, args) => await ViewModel.LoadPrevious(1);
            FindViewById<Button>(Resource.Id.providerresults_next).Click += async (sender, args) => await ViewModel.LoadMore(1);

            await ViewModel.Update();
        }

        protected override void OnResume()
        {
            base.OnResume();

            var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            // Subscribes only when no token is currently held.
            _refineToken ??= messenger.SubscribeOnMainThread<RefineMessage>(HandleRefineMessage);
            _clearRefinementToken ??= messenger.SubscribeOnMainThread<ClearRefinementMessage>(HandleClearRefinementMessage);
        }

        protected override void OnPause()
        {
            // Each token is replaced by the result of Unsubscribe, so the next OnResume subscribes
            // again only if that result is null.
            _refineToken = _refineToken?.Unsubscribe<RefineMessage>();
            _clearRefinementToken = _clearRefinementToken?.Unsubscribe<ClearRefinementMessage>();

            base.OnPause();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // Null facets give an empty refinement list rather than a null one.
            var refine = new RefineActionProvider(this) { Refinements = ViewModel.CurrentFacets?.ToList() ?? new() };
            menu.Add(0, Resource.Id.action_filter, 0, "Refine").SetActionProvider(refine);

            return base.OnCreateOptionsMenu(menu);
        }

        protected override void HandleDataLoaded(DataLoadedMessage obj)
        {
            // Only loads from this screen's own view model rebuild the menu, so the Refine list
            // follows the latest facets.
            if (obj.Sender == ViewModel)
                InvalidateOptionsMenu();
        }

        private void HandleRefineMessage(RefineMessage message)
        {
            if (message.Sender != ViewModel)
                return;

            // Any earlier dialog is dismissed first, so this view keeps at most one refine dialog
            // open. A new one opens only in the RefineMore state, titled with the refinement name.
            _refineDialog?.Dismiss();
            _refineDialog = null;

            if (message.CurrentState == RefinementState.RefineMore)
                ShowRefineDialog(message.RefinementName, Resource.Id.refine_facets);
        }

        private async void HandleClearRefinementMessage(ClearRefinementMessage message)
        {
            // The Filters group opens the dialog with the values list hidden instead of clearing
            // anything.
            if (message.Facet == RefinementGroupConstants.Filters.ToString())
            {
                ShowRefineDialog("Filter", Resource.Id.refine_values);
                return;
            }

            // ClearAll clears every facet. Any other name is matched to a current facet by its
            // formatted key, and that facet's key is cleared; First throws if no facet matches.
            if (message.Facet == RefinementGroupConstants.ClearAll.ToString())
                ViewModel.SearchParameters.ClearAllFacets();
            else
                ViewModel.SearchParameters.ClearFacet(ViewModel.CurrentFacets.First(f => f.FormattedKey == message.Facet).Key);

            await ViewModel.Refine();
        }

        private void ShowRefineDialog(string title, int hiddenListId)
        {
            var view = this.BindingInflate(Resource.Layout.dialog_refine, null);
            // hiddenListId chooses which of the dialog's two lists is hidden: refine_facets for
            // RefineMore, and refine_values for Filters.
            view.FindViewById(hiddenListId).Visibility = ViewStates.Gone;

            _refineDialog = new AlertDialog.Builder(this).Create();
            _refineDialog.SetTitle(title);
            _refineDialog.SetView(view);
            _refineDialog.Show();
        }
    }
}
