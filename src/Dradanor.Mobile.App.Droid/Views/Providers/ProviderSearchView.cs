/*
 * Runs the provider search screen as a fragment. It inflates and binds the search layout, fills in
 * the tier explanations, and wires the network spinner, the autocomplete box, the search button
 * and the plan-help popup to the view model. It also feeds device location into the view model.
 * Location setup runs in a fixed order: check that location services are on, then check the
 * coarse-location permission, then pick a provider. OnResume and OnPause then start and stop
 * updates while the fragment is visible. The same lifecycle subscribes to and drops the
 * plan-prompt message that leads to the "use this plan?" dialog.
 */
using Android.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using Fragment = AndroidX.Fragment.App.Fragment;
using Android.OS;
using Android.Locations;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.Content;
using System;
using System.Linq;
using Android.Text;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models;
using Dradanor.Mobile.App.Core.Models.Helpers;
using Dradanor.Mobile.App.Core.Models.Providers;
using Dradanor.Mobile.App.Core.ViewModels.Providers;
using Dradanor.Mobile.App.Droid.Helpers.Adapters;
using Dradanor.Mobile.App.Droid.Helpers.Popups;
using Android.Graphics;
using Android.Text.Style;
using AndroidX.Fragment.App;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.ViewModels;
using Dradanor.Mobile.App.Droid.Helpers;
using Dradanor.Mobile.App.Droid.Interfaces;
using Dradanor.Mobile.App.Droid.Views.Base;
using Color = Android.Graphics.Color;
using MvvmCross;
using MvvmCross.Binding.Extensions;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Dradanor.Mobile.App.Droid.Views.Providers
{
    /// <summary>
    /// Implements ILocationListener so it can be passed straight to RequestLocationUpdates.
    /// Implements IFindPlanHandler so FindPlanPopupWindow, which is built with this fragment, can
    /// call SetPlan.
    /// </summary>
    public class ProviderSearchView : BaseFragment<ProviderSearchViewModel>, ILocationListener,
        IFindPlanHandler
    {
        private MvxSpinner _networkSpinner;
        /// <summary>
        /// Stays null until location services are enabled and coarse-location permission is
        /// granted, so every use checks for null first.
        /// </summary>
        private LocationManager _locationManager;
        /// <summary>
        /// Name of the provider chosen by GetBestProvider. It may be null if no enabled provider
        /// matches the criteria, which is why OnResume checks it.
        /// </summary>
        private string _locationProvider;
        private View _view;

        private AutoCompleteTextView _autoCompleteSearch;
        private Button _providerSearchButton;
        /// <summary>
        /// Replaced on each help-icon tap. SetPlan hides whichever instance is current, so the
        /// popup must have been shown before SetPlan runs.
        /// </summary>
        private FindPlanPopupWindow _popup;
        private ScrollView _scrollView;
        private ImageView _helpImgView;
        /// <summary>
        /// Non-null only while subscribed. OnResume uses the null check to avoid subscribing twice.
        /// </summary>
        private MvxSubscriptionToken _promptPlanToken;
        private LinearLayout _tierInfo;
        private ILocationServicesCheckerService _locationServiceChecker;
        private TextView _tier1Text;
        private TextView _tier2Text;
        private TextView _tier3Text;
        private TextView _tier4Text;
        private TextView _tierInfoTitle;
        /// <summary>
        /// Scratch field that is reused for each tier text in turn; its value only matters during
        /// OnCreateView.
        /// </summary>
        private SpannableString _spannableString;

        public ProviderSearchView() : base()
        {
            // Keeps this fragment instance, and so its fields, across configuration changes such
            // as rotation.
            RetainInstance = true;
            ScreenName = "Provider Search Fragment";
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate binds the layout to the view model, so values such as SearchQuery and
            // the spinner selection reach the view model without code here.
            _view = this.BindingInflate(DradanorResources.Layout.ProviderSearch, null);
            HasOptionsMenu = true;

            _scrollView = _view.FindViewById<ScrollView>(DradanorResources.Id.ProviderSearch_Layout);
            _networkSpinner = _view.FindViewById<MvxSpinner>(DradanorResources.Id.ProviderSearch_Network);
            _tierInfo = _view.FindViewById<LinearLayout>(DradanorResources.Id.ProviderSearch_TiersLayout);
            // Hidden and taking no space at first. The spinner handler later switches it between
            // Invisible and Visible.
            _tierInfo.Visibility = ViewStates.Gone;
            _tier1Text = _view.FindViewById<TextView>(DradanorResources.Id.ProviderSearch_Tier1Text);
            _spannableString = new SpannableString("Enhanced Tier 1 ($) In network preferred: For Precision Blue members only! Visits to PCP and Specialist providers in this tier will have the lowest copayment and you’ll get the most out of your benefits.Always choose Enhanced Tier 1 providers when you can in the Precision Blue network.Certain restrictions apply for Enhanced Tier 1.\n");
            // The end index 41 is the length of the heading up to and including "preferred:". Only
            // that lead-in is bold, and the rest of the sentence stays regular.
            _spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, 41, 0);
            _tier1Text.TextFormatted = _spannableString;
            _tier1Text.SetTextColor(Color.Black);
            _tier2Text = _view.FindViewById<TextView>(DradanorResources.Id.ProviderSearch_Tier2Text);
            _spannableString = new SpannableString("Tier 1 ($) In network preferred: Visits to providers in this tier will cost less and you'll get the most out of your benefits. Always choose a Tier 1 provider when you can.\n");
            // The index 32 covers "Tier 1 ($) In network preferred:". Each tier uses its own
            // heading length, so changing a string means recounting its end index.
            _spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, 32, 0);
            _tier2Text.TextFormatted = _spannableString;
            _tier2Text.SetTextColor(Color.Black);
            _tier3Text = _view.FindViewById<TextView>(DradanorResources.Id.ProviderSearch_Tier3Text);
            _spannableString = new SpannableString("Tier 2 ($$) Out of network preferred: Visits to providers in this tier will cost you more. Go here if a Tier 1 Provider is not available.\n");
            // The index 37 covers "Tier 2 ($$) Out of network preferred:".
            _spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, 37, 0);
            _tier3Text.TextFormatted = _spannableString;
            _tier3Text.SetTextColor(Color.Black);
            _tier4Text = _view.FindViewById<TextView>(DradanorResources.Id.ProviderSearch_Tier4Text);
            _spannableString = new SpannableString("Tier 4 ($$$) Out of network non preferred: Visits to providers in this tier will cost you the most. Try not to go here if possible.\n");
            // The index 42 covers "Tier 4 ($$$) Out of network non preferred:".
            _spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, 42, 0);
            _tier4Text.TextFormatted = _spannableString;
            _tier4Text.SetTextColor(Color.Black);
            _tierInfoTitle = _view.FindViewById<TextView>(DradanorResources.Id.ProviderSearch_TiersInfoTitle);
            _spannableString = new SpannableString("What Do These Tiers Mean?\n");
            // The title is bold along its whole length, including the trailing newline.
            _spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, _spannableString.Length(), 0);
            _tierInfoTitle.TextFormatted = _spannableString;
            _tierInfoTitle.SetTextColor(Color.Black);

            _networkSpinner.ItemSelected += _networkSpinner_ItemSelected;

            _autoCompleteSearch = _view.FindViewById<AutoCompleteTextView>(DradanorResources.Id.ProviderSearch_SearchInput);

            var colorStateList =
                    ContextCompat.GetColorStateList(Context, DradanorResources.Color.BlackColor);
            _autoCompleteSearch.SetHintTextColor(colorStateList);

            // Fires on every keystroke, and each call starts its own asynchronous suggestion
            // lookup.
            _autoCompleteSearch.TextChanged += PerformAutoSuggestSearch;
            _autoCompleteSearch.ItemClick += AutoSuggestItemClick;

            _providerSearchButton = _view.FindViewById<Button>(DradanorResources.Id.ProviderSearch_Button);
            // Only hides the keyboard and logs analytics here. It stops early when the view
            // model's validation fails, so no events are sent for invalid input.
            _providerSearchButton.Click += (sender, args) =>
            {
                var focus = Activity.CurrentFocus;
                // CurrentFocus is null when nothing has focus. The keyboard is then left alone,
                // since there is no window token to hide it from.
                if (focus != null)
                {
                    var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
                    inputMethodManager.HideSoftInputFromWindow(focus.WindowToken, HideSoftInputFlags.None);
                }

                if (!ViewModel.IsValid())
                    return;

                SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress,
                    ViewModel.GeneralPresenter.AnalyticsProviderSearch, $"network: {ViewModel.SearchParameters.Network}");
                // Logs true when LocationQuery is empty, which means no typed location was given.
                SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress,
                    ViewModel.GeneralPresenter.AnalyticsProviderSearch, $"current_location: {string.IsNullOrEmpty(ViewModel.LocationQuery)}");
                SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress,
                    ViewModel.GeneralPresenter.AnalyticsProviderSearch, $"radius: {ViewModel.SearchParameters.Radius}");
                SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress,
                    ViewModel.GeneralPresenter.AnalyticsProviderSearch, $"search: {ViewModel.SearchParameters.SearchQuery}");
            };

            _helpImgView = _view.FindViewById<ImageView>(DradanorResources.Id.ProviderInfo_HelpButtonImageView);
            _helpImgView.Click += (sender, args) =>
            {
                var display = Activity.WindowManager.DefaultDisplay;
                var point = new Point();
                display.GetSize(point);

                // Built fresh on each tap with this fragment as the handler, so SetPlan always
                // refers to the latest popup.
                _popup = new FindPlanPopupWindow(Activity, this);
                // Sized against the full display width and height that GetSize wrote into point.
                _popup.Show(_scrollView, point);

            };

            SetupDefaultBindings(inflater);

            // Resolved before CheckLocationServices, which needs it. Moving this line below that
            // call would hit a null field.
            _locationServiceChecker = Mvx.IoCProvider.Resolve<ILocationServicesCheckerService>();

            CheckLocationServices();

            return _view;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Adds a "Saved Doctors" item that OnOptionsItemSelected picks out by its id.
            menu.Add(0, DradanorResources.Id.action_favorite, 0, "Saved Doctors");
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every other item falls through to the base handling unchanged.
            if (item.ItemId != DradanorResources.Id.action_favorite)
                return base.OnOptionsItemSelected(item);

            var savedDoctors = Mvx.IoCProvider.Resolve<IProviderSearchService>().GetSavedDoctors();
            // The popup opens only when the service returns a non-null list that passes its own
            // IsValid check; otherwise a toast explains that nothing is saved.
            if (savedDoctors != null && savedDoctors.IsValid())
            {
                var point = new Point();
                Activity.WindowManager.DefaultDisplay.GetSize(point);
                new SavedDoctorPopupWindow(Activity).Show(_scrollView, point, savedDoctors);
            }
            else
            {
                Toast.MakeText(Activity, "You currently have no Saved Doctors", ToastLength.Short).Show();
            }

            // Returning true marks the saved-doctors item as handled.
            return true;
        }

        private void _networkSpinner_Touch(object sender, View.TouchEventArgs e)
        {
            _autoCompleteSearch.ClearFocus();
            // Opens the spinner's context menu at the view coordinates (10, 100) after taking
            // focus away from the search box.
            _networkSpinner.ShowContextMenu(10, 100);

        }

        public void CheckLocationServices()
        {
            // With services off, only the dialog is shown and the location manager stays null. A
            // later OnResume then skips location updates.
            if (!_locationServiceChecker.AreLocationServicesEnabled(Activity))
                new LocationServiceDialog(Activity).Show();
            else
                InitializeLocationManager();
        }

        public override async void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // The view model refreshes its data after the view exists. As an async void override,
            // any exception it throws is not seen by the caller.
            await ViewModel.Update();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Works only after InitializeLocationProvider has run, that is, with services on and
            // permission granted.
            if (_locationManager != null && !string.IsNullOrEmpty(_locationProvider))
            {
                if (_locationManager.IsProviderEnabled(_locationProvider))
                {
                    // Requests updates at most every 2000 ms and only after a move of at least 1
                    // m. The fragment itself receives them in OnLocationChanged.
                    _locationManager.RequestLocationUpdates(_locationProvider, 2000, 1, this);

                    var lastKnowLocation = _locationManager.GetLastKnownLocation(_locationProvider);
                    // Seeds the view model with the last cached fix right away, so a search can
                    // use a location before the first update arrives.
                    if (lastKnowLocation != null)
                        ViewModel.Location = new LocationModel(lastKnowLocation.Latitude, lastKnowLocation.Longitude);
                }
            }

            if (_promptPlanToken == null)
            {
                var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
                // Delivered on the main thread, so HandlePromptPlanMessage can build dialogs
                // directly.
                _promptPlanToken = messenger.SubscribeOnMainThread<PromptUserForPlanMessage>(HandlePromptPlanMessage);
            }
        }

        public override void OnDestroy()
        {
            // Runs before the view model is torn down, so no prompt message can reach a destroyed
            // view model.
            CleanupPromptPlanToken();
            ViewModel.DestroyViewModel();
            base.OnDestroy();
        }

        public override void OnStop()
        {
            CleanupPromptPlanToken();

            base.OnStop();
        }

        private void CleanupPromptPlanToken()
        {
            // OnResume subscribes again only when this field is null. The value stored here
            // decides whether a later resume subscribes afresh.
            _promptPlanToken = _promptPlanToken?.Unsubscribe<PromptUserForPlanMessage>();
        }

        public override void OnPause()
        {
            base.OnPause();

            // Pairs with the request in OnResume, so updates run only while the fragment is in the
            // foreground.
            _locationManager?.RemoveUpdates(this);
        }

        private void InitializeLocationManager()
        {
            if (ContextCompat.CheckSelfPermission(Context, Android.Manifest.Permission.AccessCoarseLocation) == Android.Content.PM.Permission.Granted)
            {
                InitializeLocationProvider();
            }
            else
            {
                // Request code 1 is the value that OnRequestPermissionsResult matches to spot this
                // request's answer.
                RequestPermissions(new[] { Android.Manifest.Permission.AccessCoarseLocation }, 1);
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults)
        {
            if (requestCode == 1)
            {
                ExtensionMethods.LogInfo("Received response for Location permission request.");

                // Accepts only a single, granted result. An empty or null array, for example from
                // a cancelled request, counts as not granted.
                if (grantResults?.Length == 1 && grantResults[0] == Android.Content.PM.Permission.Granted)
                {
                    ExtensionMethods.LogInfo("Location permission has now been granted.");
                    InitializeLocationProvider();
                }
                else
                {
                    // Nothing else happens on denial. The location manager stays null and location
                    // updates never start.
                    ExtensionMethods.LogInfo("Location permission was NOT granted.");
                }
            }
            else
            {
                base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            }
        }

        private void InitializeLocationProvider()
        {
            _locationManager = (LocationManager)Activity.GetSystemService(Android.Content.Context.LocationService);
            var criteria = new Criteria
            {
                Accuracy = Accuracy.Coarse,
                PowerRequirement = Power.Medium,
            };

            // The true argument limits the choice to enabled providers. Coarse accuracy matches
            // the only permission this screen requests.
            _locationProvider = _locationManager.GetBestProvider(criteria, true);
        }

        private async void PerformAutoSuggestSearch(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Reads the query from the view model rather than from the event arguments.
                var suggestionResult = await ViewModel.PerformSuggestedSearch(ViewModel.SearchQuery);
                // Drops entries of type "spellcorrection", so the list shows only the remaining
                // suggestions.
                suggestionResult?.RemoveAll(a => a.ProviderType == "spellcorrection");
                var adapter = new AutoCompleteProviderSearchAdapter(this.Context,
                    suggestionResult?.Select(a => a.ToString()).ToList() ?? new List<string>());
                _autoCompleteSearch.Adapter = adapter;
                // Sets the box height to 120 pixels each time new suggestions are attached.
                _autoCompleteSearch.SetHeight(120);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, since an exception escaping an async void
                // handler would not reach any caller.
                ex.LogError(ex.Message);
            }
        }

        private void AutoSuggestItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var focus = Activity.CurrentFocus;
            if (focus != null)
            {
                var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(focus.WindowToken, HideSoftInputFlags.None);
            }
        }

        public void _networkSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            var networkLabel = _view.FindViewById<TextView>(DradanorResources.Id.ProviderSearch_NetworkLabel);
            networkLabel.Focusable = true;
            networkLabel.FocusableInTouchMode = true;
            // Moves focus onto the label, which takes it away from the search box after a network
            // is picked.
            networkLabel.RequestFocus();

            // Position 0 hides the tier block but keeps its space, while any other position shows
            // it. For example, choosing the second entry (position 1) reveals the tier texts.
            _tierInfo.Visibility = e.Position == 0 ? ViewStates.Invisible : ViewStates.Visible;
        }

        /// <summary>
        /// Called by the find-plan popup with the prefix the user entered. The popup is hidden
        /// either way.
        /// </summary>
        public void SetPlan(string prefix)
        {
            // On success the view model has accepted the prefix, and no dialog is shown.
            if (ViewModel.FindPrefix(prefix))
            {
                _popup.Hide();
            }
            else
            {
                _popup.Hide();

                AlertDialog builder = new AlertDialog.Builder(Activity).Create();
                builder.SetTitle(ViewModel.GeneralPresenter.PrefixNotFoundTitle);
                builder.SetMessage(ViewModel.GeneralPresenter.PrefixNotFoundBody + "\r\n\r\n" + ViewModel.GeneralPresenter.PrefixHelpBody);
                // The dialog cannot be dismissed by back or an outside tap, so the user must press
                // OK. That reopens the popup for another try.
                builder.SetCancelable(false);
                builder.SetButton(ViewModel.GeneralPresenter.Ok, (s, args) =>
                {
                    builder.Hide();
                    builder = null;

                    // Recreates the popup only if there is none, so a retry normally reuses the
                    // same window.
                    if (_popup == null)
                    {
                        _popup = new FindPlanPopupWindow(Activity, this);
                    }

                    var display = Activity.WindowManager.DefaultDisplay;
                    var point = new Point();
                    display.GetSize(point);

                    _popup.Show(_scrollView, point);

                });
                builder.Show();
            }
        }

        private void HandlePromptPlanMessage(PromptUserForPlanMessage obj)
        {
            // Compares the exact runtime type, so only messages sent by a ProviderSearchViewModel
            // itself are handled.
            if (obj.Sender.GetType() != typeof(ProviderSearchViewModel))
                return;

            AlertDialog builder = new AlertDialog.Builder(Activity).Create();
            builder.SetTitle("Use this plan?");
            builder.SetMessage("The currently selected plan is not your plan, change to your plan or search with what you have selected?");
            // Not cancelable, so one of the two buttons must be chosen and the search always runs.
            builder.SetCancelable(false);
            builder.SetButton("Use My Plan", (s, args) =>
            {
                builder.Hide();
                builder = null;
                // Switches to the user's own plan before starting the search.
                ViewModel.UseMyPlan();
                ViewModel.DoProviderSearch();
            });
            builder.SetButton2("Use Selected Plan", (s, args) =>
            {
                builder.Hide();
                builder = null;
                // Clears the flag on the session before searching with the chosen plan.
                ViewModel.AppSession.PromptUserDifferentPlan = false;
                ViewModel.DoProviderSearch();
            });
            builder.Show();
        }

        //https://developer.android.com/guide/topics/location/strategies.html#locationtest
        public void OnLocationChanged(Location location)
        {
            // Ignores fixes where either coordinate is exactly zero. For example, (0.0, 10.5) is
            // dropped, while (45.2, -93.1) updates the view model.
            if (Math.Abs(location.Latitude) > 0 && Math.Abs(location.Longitude) > 0)
            {
                ViewModel.Location = new LocationModel(location.Latitude, location.Longitude);

                ExtensionMethods.LogInfo($"On Location Changed : {location.Latitude}, {location.Longitude} @ {location.Time}");
            }
        }

        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }

        /// <summary>
        /// Follows the same steps as the inline search-button handler: hide the keyboard, validate,
        /// then send the four analytics events.
        /// </summary>
        private void ProviderSearchButtonClick(object sender, EventArgs args)
        {
            var focus = Activity.CurrentFocus;
            if (focus != null)
            {
                var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Android.Content.Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(focus.WindowToken, HideSoftInputFlags.None);
            }

            if (!ViewModel.IsValid())
                return;

            SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress,
                ViewModel.GeneralPresenter.AnalyticsProviderSearch, "network: " + ViewModel.SearchParameters.Network);
            SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress,
                ViewModel.GeneralPresenter.AnalyticsProviderSearch, $"current_location: {string.IsNullOrEmpty(ViewModel.LocationQuery)}");
            SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress,
                ViewModel.GeneralPresenter.AnalyticsProviderSearch, $"radius: {ViewModel.SearchParameters.Radius}");
            SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress,
                ViewModel.GeneralPresenter.AnalyticsProviderSearch, "search: " + ViewModel.SearchParameters.SearchQuery);
        }

        /// <summary>
        /// Follows the same steps as the inline help-icon handler, replacing _popup with a fresh
        /// window.
        /// </summary>
        private void HelpImageClick(object sender, EventArgs args)
        {
            var display = Activity.WindowManager.DefaultDisplay;
            var point = new Point();
            display.GetSize(point);

            _popup = new FindPlanPopupWindow(Activity, this);
            _popup.Show(_scrollView, point);
        }
    }
}
