using Android.App;
using Android.OS;
using Dradanor.Mobile.App.Core.ViewModels.Help;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Views.Help
{
    [Activity(Label = "FAQ", Name = "dradanor.mobile.app.droid.views.help.FaqView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]
    public class FaqView : BaseView<FaqViewModel>
    {
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.view_faq);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);

            await ViewModel.Update();
        }
    }
}
