/*
 * Hosts the secure inquiry screen and shows the inquiry form only to a logged-in user. OnCreate
 * sets the theme and layout, binds the activity Title to SecureInquiryTitle and enables the up
 * button. If AppSession reports a login, it swaps a SecureInquiryFragment that uses
 * ViewModel.FragmentViewModel into layout_main; otherwise it asks the view model to show login.
 * HandleLogin repeats the same fragment swap after a successful login, calls ShowSection
 * otherwise, and then runs the base handler. The up button navigates to the parent activity named
 * in the metadata.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Droid.ApplicationObjects;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ViewModels.SecureInquiry;
using AndroidX.Fragment.App;
using AndroidX.Core.App;
using AndroidX.AppCompat.App;

namespace Dradanor.Mobile.App.Droid.Views.SecureInquiry
{
    [Activity(Label = @"Secure Inquiry", Icon = "@drawable/icon", WindowSoftInputMode = SoftInput.AdjustPan, MainLauncher = false, ScreenOrientation = ScreenOrientation.Portrait, Name = "dradanor.mobile.app.droid.views.secureinquiry.SecureInquiryView")] 
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]
    public class SecureInquiryView : BaseView<SecureInquiryViewModel>
    {
        public SecureInquiryView()
        {
            ScreenName = "Secure Inquiry View";
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetTheme(Resource.Style.AppTheme);
            SetContentView(Resource.Layout.view_securesection);

            var bindingSet = this.CreateBindingSet<SecureInquiryView, SecureInquiryViewModel>();
            bindingSet.Bind<SecureInquiryView>(this).For(p => p.Title).To(vm => vm.SecureInquiryTitle);
            bindingSet.Apply();

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            

            // The transaction is begun and committed on both branches; when the user is not logged
            // in it is committed with no operations in it.
            var fragment = SupportFragmentManager.BeginTransaction();
            
            if (ViewModelBase.AppSession.LoggedIn)
            {
                // The fragment is handed the activity view model's FragmentViewModel, which its
                // ViewModel getter then returns through the cast.
                var secureFrag = new SecureInquiryFragment
                {
                    ViewModel = ViewModel.FragmentViewModel
                };
                fragment.SetCustomAnimations(Resource.Animation.slide_in_left, Resource.Animation.slide_out_right);
                fragment.Replace(Resource.Id.layout_main, secureFrag);
                // This updates the activity's view model; the fragment calls Update on its own
                // view model in its OnCreateView.
                ViewModel.Update();
            }
            else
            {
                ViewModel.ShowLoginViewModel();
            }

            fragment.Commit();
        }

        /// <summary>
        /// Runs when a LoggedInMessage arrives, so a login completed after OnCreate still brings in
        /// the inquiry fragment.
        /// </summary>
        protected override void HandleLogin(LoggedInMessage obj)
        {
            Core.ApplicationObjects.ExtensionMethods.LogInfo("SecureInquiryView.HandleLogin Fired");
            if (obj.LoggedIn)
            {
                var fragment = SupportFragmentManager.BeginTransaction();
                var secureFrag = new SecureInquiryFragment
                {
                    ViewModel = ViewModel.FragmentViewModel
                };
                fragment.SetCustomAnimations(Resource.Animation.slide_in_left, Resource.Animation.slide_out_right);
                fragment.Replace(Resource.Id.layout_main, secureFrag);
                // Here Commit comes before Update, whereas OnCreate calls Update first and commits
                // last.
                fragment.Commit();
                ViewModel.Update();
            }
            else
            {
                // When the message reports no login, the view model's ShowSection is asked to
                // handle navigation.
                ViewModel.ShowSection();
            }

            base.HandleLogin(obj);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Android.Resource.Id.Home)
            {
                // After starting up navigation the base handler still runs and its result is
                // returned.
                NavUtils.NavigateUpFromSameTask(this);
            }
            return base.OnOptionsItemSelected(item);
        }
    }
}
