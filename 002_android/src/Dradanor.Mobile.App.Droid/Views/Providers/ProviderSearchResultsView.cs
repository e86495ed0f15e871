using Android.App;
using Android.OS;
using Dradanor.Mobile.App.Core.ViewModels.Providers;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Views.Providers
{
    [Activity(Label = "Search Results", Name = "dradanor.mobile.app.droid.views.providers.ProviderSearchResultsView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]
    public class ProviderSearchResultsView : BaseView<ProviderSearchResultsViewModel>
    {
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_providersearchresults);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            await ViewModel.Update();
        }
    }
}
