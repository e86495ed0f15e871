/*
 * Home fragment that shows a promotion banner, a service-down message and a terms prompt. After
 * the view is created, it reloads promotions: cached ones are checked, new ones are downloaded for
 * Android phones, and missing images are fetched and cached. The first promotion that has image
 * data is then shown and made tappable. Each resume refreshes the service-down message, asks for
 * terms if needed, and runs the version check. Login messages only refresh the title.
 */
using Android.App;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Promotions;
using Dradanor.Mobile.App.Core.ViewModels.Home;
using Dradanor.Mobile.App.Droid.Views.Base;
using Microsoft.Maui.ApplicationModel;
using MvvmCross;

namespace Dradanor.Mobile.App.Droid.Views.Home
{
    public class HomeView : BaseFragment<HomeViewModel>
    {
        private ImageView _promotionImage;
        /// <summary>
        /// Set by LoadPromotions and passed to ShowPromotion on tap. It stays null until a
        /// promotion with image data is found.
        /// </summary>
        private Promotion _promotion;
        /// <summary>
        /// Kept so a later resume can tell whether the dialog is still showing.
        /// </summary>
        private AlertDialog _termsDialog;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            SetupDefaultBindings(inflater);
            var view = this.BindingInflate(Resource.Layout.fragment_home, null);
            _promotionImage = view.FindViewById<ImageView>(Resource.Id.home_promotion);
            _promotionImage.Click += async (sender, args) => await ViewModel.ShowPromotion(_promotion);
            return view;
        }

        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            await LoadPromotions();
        }

        public override async void OnResume()
        {
            base.OnResume();
            UpdateServiceDownMessage();
            AskTerms();
            await ViewModel.CheckVersion();
            ViewModel.ShowVersionCheck(Activity, VersionTracking.CurrentVersion, false);
        }

        protected override void HandleLogin(LoggedInMessage obj)
        {
            ViewModel.UpdateTitle();
        }

        public void UpdateServiceDownMessage()
        {
            var services = ViewModel.ServiceAvailabilityModel?.Services;
            if (services != null)
            {
                // The message is made visible when any service is unavailable. A null model or
                // service list leaves visibility unchanged.
                ViewModel.SetServiceDownMessageVisibility(services.Any(s => !s.Available));
            }
        }

        private void AskTerms()
        {
            // Returns early when terms are already accepted or the dialog from an earlier resume
            // is still showing, so repeated resumes do not stack dialogs.
            if (ViewModel.HasReadTermsAndConditions() || _termsDialog?.IsShowing == true)
            {
                return;
            }

            _termsDialog = new AlertDialog.Builder(Activity).Create();
            _termsDialog.SetTitle(HomeViewModel.TermsTitle);
            _termsDialog.SetMessage(HomeViewModel.TermsBody);
            // The dialog can't be cancelled, so the OK button, which records acceptance, is the
            // only way to close it.
            _termsDialog.SetCancelable(false);
            _termsDialog.SetButton(ViewModel.GeneralPresenter.Ok, (sender, args) => ViewModel.SetTermsAndConditionsAccepted());
            _termsDialog.Show();
        }

        private async Task LoadPromotions()
        {
            ViewModel.ResetPromotionsModel();
            ViewModel.CheckForCachedPromotions();
            await ViewModel.DownloadPromotions(PromotionDeviceType.Android_Phone);
            try
            {
                var httpClient = Mvx.IoCProvider.Resolve<IHttpClientService>();
                // Only promotions that have a URL but no image data are fetched. ToList fixes that
                // set before the awaits and the image updates.
                foreach (var promotion in ViewModel.PromotionsModel.Promotions.Where(p => p.ImageData == null && p.ImageUrl != null).ToList())
                {
                    ViewModel.SetPromotionImageData(await httpClient.GetByteArrayAsync(promotion.ImageUrl), promotion.Id);
                }

                ViewModel.CachePromotions();
            }
            catch (Exception ex)
            {
                Logger.Log(LogType.Error, ex, nameof(LoadPromotions));
            }

            _promotion = ViewModel.PromotionsModel.Promotions.FirstOrDefault(p => p.ImageData != null);
            if (_promotion != null)
            {
                // The banner is made visible only here, once a promotion with decoded image bytes
                // exists.
                _promotionImage.SetImageBitmap(BitmapFactory.DecodeByteArray(_promotion.ImageData, 0, _promotion.ImageData.Length));
                _promotionImage.Visibility = ViewStates.Visible;
            }
        }
    }
}
