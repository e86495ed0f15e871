using Android.OS;
using Android.Views;
using Dradanor.Mobile.App.Core.ViewModels.Home;
using Dradanor.Mobile.App.Droid.Views.Base;
using Microsoft.Maui.ApplicationModel;

namespace Dradanor.Mobile.App.Droid.Views.Home
{
    public class HomeView : BaseFragment<HomeViewModel>
    {
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            SetupDefaultBindings(inflater);
            return this.BindingInflate(Resource.Layout.fragment_home, null);
        }

        public override async void OnResume()
        {
            base.OnResume();
            await ViewModel.CheckVersion();
            ViewModel.ShowVersionCheck(Activity, VersionTracking.CurrentVersion, false);
        }
    }
}
