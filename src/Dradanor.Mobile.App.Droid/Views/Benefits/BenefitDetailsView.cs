/*
 * Shows one benefit's details in a portrait activity whose WebView content is built only after the
 * view model reports new BenefitDetails. OnCreate binds the title, subscribes to view model
 * changes and then awaits Update, so the load it starts reaches UpdateView through
 * PropertyChanged. UpdateView either embeds a remote document in an online viewer iframe or
 * renders formatted HTML, depending on the request's product prefix. The lifecycle overrides pass
 * pause, resume and destroy on to the WebView once it exists.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using AndroidX.AppCompat.App;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ViewModels.Benefits;
using Dradanor.Mobile.App.Core.Interfaces.Helpers;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.WeakSubscription;

namespace Dradanor.Mobile.App.Droid.Views.Benefits {
    [Activity(Label = "Details", Icon = "@drawable/icon", ScreenOrientation = ScreenOrientation.Portrait, Name = "dradanor.mobile.app.droid.views.benefits.BenefitDetailsView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]
    public class BenefitDetailsView : Base.ProtectedView {
        private BenefitDetailsViewModel _viewModel;
        /// <summary>
        /// Cast lazily from the base view model and cached, so a base view model of another type
        /// yields null on every access.
        /// </summary>
        public BenefitDetailsViewModel ViewModel => _viewModel ?? (_viewModel = base.ViewModel as BenefitDetailsViewModel);
        
        /// <summary>
        /// Looked up on the first UpdateView call, so it stays null until details arrive and the
        /// lifecycle overrides guard for that.
        /// </summary>
        private WebView _webView;
        private IDisposable _propertyChangedToken;
        
        public BenefitDetailsView() {
            ScreenName = "Benefit Details View";
        }
        
        protected override async void OnCreate(Bundle bundle) {
            base.OnCreate(bundle);
            
            SetTheme(Resource.Style.AppTheme);
            SetContentView (Resource.Layout.benefit_details);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        
            var bindingSet = this.CreateBindingSet<BenefitDetailsView, BenefitDetailsViewModel>();
            bindingSet.Bind(this).For(p => p.Title).To(vm => vm.BenefitDetails.Description);
            bindingSet.Apply();

            // The weak subscription does not keep this activity alive, and the token is kept in a
            // field so the subscription lasts as long as the view. It is made before Update so the
            // BenefitDetails change that Update raises is not missed.
            _propertyChangedToken = ViewModel.WeakSubscribe(PropertyChanged);
            await ViewModel.Update();
        }

        protected override void OnPause() {
            base.OnPause();
            _webView?.OnPause();
        }
        
        protected override void OnDestroy() {
            base.OnDestroy();

            // Destroy releases the WebView's resources, and nulling the field keeps later
            // lifecycle calls from touching a destroyed view.
            if (_webView != null) {
                _webView.Destroy();
                _webView = null;
            }
        }

        protected override void OnResume() {
            base.OnResume();
            _webView?.OnResume();
        }

        private void PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == "BenefitDetails")
                UpdateView();
        }

        private void UpdateView() {
            // Set here as well as through the binding, so the title follows every BenefitDetails
            // replacement.
            SupportActionBar.Title = ViewModel.BenefitDetails.Description;

            if (_webView == null) {
                _webView = FindViewById<WebView>(Resource.Id.benefitDetailsWebView);
            }
            
            var htmlFormatter = Mvx.IoCProvider.Resolve<IHtmlFormatterService>();
            // For the "TEMP" prefix, BenefitDetails.Text holds a document URL rather than HTML.
            if (ViewModel.Request.ProductPrefix == "TEMP") {
                var docUrl   = AppConfig.CurrentEnvironment == AppConfig.Environment.Prod ? ViewModel.BenefitDetails.Text.Replace("test.", "www.") : ViewModel.BenefitDetails.Text;
                // The URL is escaped so it can sit inside the viewer's query string, and a null
                // URL becomes an empty one.
                var html     = $"<iframe src='https://docs.google.com/viewer?url={Uri.EscapeDataString(docUrl ?? string.Empty)}&embedded=true' width='100%' height='100%' style='border: none;'></iframe>";

                // The embedded viewer needs JavaScript, and local file access is turned off for
                // this remote content.
                _webView.Settings.JavaScriptEnabled = true;
                _webView.Settings.AllowFileAccess = false;
                _webView.LoadDataWithBaseURL(null, html, "text/html", "UTF-8", null);
            } else {
                // Any other prefix treats Text as HTML and runs it through the resolved formatter
                // service before loading.
                _webView.LoadDataWithBaseURL(null, htmlFormatter.FormatHtmlForWebView(ViewModel.BenefitDetails.Text), "text/html", "UTF-8", null);
            }

        }
    }
}
