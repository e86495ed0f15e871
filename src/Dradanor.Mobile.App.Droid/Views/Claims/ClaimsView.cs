/*
 * Lists a member's claims in a retained fragment, with paging, a date, member and provider filter
 * panel, and saved claims. The view model drives the list, progress bar and empty message through
 * PropertyChanged, while the fragment turns taps into view model calls. A single flag tracks
 * whether the filter panel is shown, and ToggleFilterDialog is the only code that flips it; the
 * back button and the Done and Reset buttons all go through it. Each list row passes taps back to
 * this fragment, which confirms saves and removals in dialogs before calling SaveClaim. The two
 * date fields share one picker callback, and a flag records which field opened it.
 */
using System;
using System.ComponentModel;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ViewModels.Claims;
using Dradanor.Mobile.App.Droid.Helpers;
using Dradanor.Mobile.App.Droid.Helpers.Popups;
using Dradanor.Mobile.App.Droid.Interfaces;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.WeakSubscription;
using Android.Widget;
using Dradanor.Mobile.App.Core.Models.Claims;
using Dradanor.Mobile.App.Core.ViewModels.Benefits;
using MvvmCross.ViewModels;

namespace Dradanor.Mobile.App.Droid.Views.Claims {
    /// <summary>
    /// The fragment is its own date-set listener and the handler for the saved-claims popup, so the
    /// dialogs and popup call back into it.
    /// </summary>
    public class ClaimsView : MvxProtectedFragment, DatePickerDialog.IOnDateSetListener, ISavedClaimHandler {
        /// <summary>
        /// Replaced with a new instance after every page change and read by PropertyChanged to
        /// refresh rows when saved claims change.
        /// </summary>
        private ClaimsSearchResultsAdapter      _adapter;
        
        private View                         _view;
        private MvxListView                  _listView;
        private ProgressBar                  _progress;
        private EditText                     _beginningDateEditText;
        private EditText                     _endingDateTextView;
        private TextView                     _tvEmptyMsg;
        private TextView                     _tvNext;
        private TextView                     _tvPrevious;
        private TextView                     _tvPageNumber;
        private LinearLayout                 _claimsFilterLayout;
        private Button                       _claimsFilterDone;
        private Button                       _claimsFilterReset;
        /// <summary>
        /// Records which date field opened the picker, because OnDateSet serves both fields.
        /// </summary>
        private bool                         _endDateEdit;
        /// <summary>
        /// True while the filter panel is shown. It starts true only so that the ToggleFilterDialog
        /// call in OnCreateView hides the panel and leaves this false.
        /// </summary>
        private bool                         _claimsFiterIsVisible = true;
        private SavedClaimsPopupWindow _favoritesWindow;
        private ClaimsViewModel _viewModel;
        private IDisposable _propertyChangedToken;
        public ClaimsViewModel ViewModel => _viewModel ?? (_viewModel = base.ViewModel as ClaimsViewModel);
        public override string Title => "My Claims";
        
        public ClaimsView() {
            RetainInstance = true;  // This is required to prevent the fragment from being recreated on a configuration change (orientation, etc.)
            // Lets an open filter panel take the back press before the host does.
            OnBackPressed += BackPressed;
            ScreenName     = "Claims Fragment";
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Default bindings are set up before BindingInflate so the layout's bindings attach to
            // this fragment's binding context.
            SetupDefaultBindings(inflater);
           
            _view = this.BindingInflate(Resource.Layout.claims_view, null);
            HasOptionsMenu = true;

            _tvEmptyMsg = _view.FindViewById<TextView>(Resource.Id.tvEmptyMsg);
            _beginningDateEditText = _view.FindViewById<EditText>(Resource.Id.claims_viewBeginningDate);
            _endingDateTextView = _view.FindViewById<EditText>(Resource.Id.claims_viewEndingDate);

            _claimsFilterLayout = _view.FindViewById<LinearLayout>(Resource.Id.claimsFilterLayout);
            _claimsFilterDone = _view.FindViewById<Button>(Resource.Id.claimsFilterDone);
            _claimsFilterReset = _view.FindViewById<Button>(Resource.Id.claimsFilterReset);
            // With the flag starting at true, this first toggle hides the panel: it becomes
            // invisible and non-clickable, and the flag turns false.
            ToggleFilterDialog();

            _beginningDateEditText.Click += OnStartDateEdit;
            _endingDateTextView.Click += OnEndDateEdit;
            _claimsFilterDone.Click += OnClaimsFilterDone;
            // Reset is wired to the toggle itself, so pressing it closes the panel without sending
            // the search analytics that Done sends.
            _claimsFilterReset.Click += ToggleFilterDialog;

            _progress = _view.FindViewById<ProgressBar>(Resource.Id.progress);
            _progress.Visibility = ViewStates.Gone;

            _listView = _view.FindViewById<MvxListView>(Resource.Id.claimDetailsListView);

            _tvNext = _view.FindViewById<TextView>(Resource.Id.tvNext);
            _tvPrevious = _view.FindViewById<TextView>(Resource.Id.tvPrevious);
            _tvPageNumber = _view.FindViewById<TextView>(Resource.Id.tvPageNumber);

            // Next waits for the view model to load the page and then attaches a fresh adapter.
            // Previous below attaches the fresh adapter first and then waits for the load.
            _tvNext.Click += async (sender, e) =>
            {                
                await ViewModel.LoadMore();
                _adapter = new ClaimsSearchResultsAdapter(Activity, BindingContext as MvxAndroidBindingContext, this);
                _listView.Adapter = _adapter;
            };

            _tvPrevious.Click += async (sender, e) =>
            {
                _adapter = new ClaimsSearchResultsAdapter(Activity, BindingContext as MvxAndroidBindingContext, this);
                _listView.Adapter = _adapter;
                await ViewModel.LoadPrevious();
            };

            _adapter = new ClaimsSearchResultsAdapter(Activity, BindingContext as MvxAndroidBindingContext, this);
            if (_listView != null) {
                _listView.Adapter = _adapter;
            }
            
            // Kept in a field so the weak subscription lasts as long as the fragment, without the
            // view model holding the fragment alive.
            _propertyChangedToken = ViewModel.WeakSubscribe(PropertyChanged);

            return _view;
        }

        public override void OnResume() {
            base.OnResume();
            
            // Saved claims are fetched again on each resume so that saves made in other screens
            // show up. Any change reaches the adapter through the SavedClaims case of
            // PropertyChanged.
            ViewModel.GetSavedClaims();
        }

        /// <summary>
        /// The click handlers are unhooked one by one, and each is guarded because OnCreateView may
        /// not have run.
        /// </summary>
        public override void OnDestroy() {
            base.OnDestroy();

            if (_beginningDateEditText != null) {
                _beginningDateEditText.Click -= OnStartDateEdit;
            }

            if (_endingDateTextView != null) {
                _endingDateTextView.Click -= OnEndDateEdit;
            }

            if (_claimsFilterDone != null) {
                _claimsFilterDone.Click -= OnClaimsFilterDone;
            }

            if (_claimsFilterReset != null) {
                _claimsFilterReset.Click -= ToggleFilterDialog;
            }
        }

        public override async void OnViewCreated(View view, Bundle savedInstanceState) {
            base.OnViewCreated(view, savedInstanceState);

            // The empty message is hidden only if at least one claim group exists after Update.
            // With a null view model or null Claims the comparison is false, so the message stays
            // as the layout left it.
            await ViewModel.Update();

            if (ViewModel?.Claims?.ClaimGroups.Count > 0) {
                _tvEmptyMsg.Visibility = ViewStates.Gone;
            }
        }

        private void OnStartDateEdit(object sender, EventArgs args) {
            OnDateEdit(true);
        }

        private void OnEndDateEdit(object sender, EventArgs args) {
            OnDateEdit(false);
        }
        
        /// <summary>
        /// Each field opens its own picker with its own limits. The start picker receives
        /// MaxStartDate plus one day, for example a MaxStartDate of 10 March is passed as 11 March,
        /// while the end picker receives MaxEndDate unchanged.
        /// </summary>
        private void OnDateEdit(bool isStartDate) {
            if (isStartDate) {
                _endDateEdit = false;
                var fragment = new DatePickerDialogFragment(Activity, ViewModel.StartDate, this, ViewModel.MaxStartDate.AddDays(1), ViewModel.MinimumStartDate);
                fragment.Show(ParentFragmentManager, null);
            }
            else {
                _endDateEdit = true;
                var fragment = new DatePickerDialogFragment(Activity, ViewModel.EndDate, this, ViewModel.MaxEndDate, ViewModel.MinimumEndDate);
                fragment.Show(ParentFragmentManager, null);
            }
        }
        
        /// <summary>
        /// Done logs the search choices before closing the panel, so the three events reflect the
        /// filter as it was submitted.
        /// </summary>
        private void OnClaimsFilterDone(object sender, EventArgs args) {
            DoSearchAnalytics();
            ToggleFilterDialog();
        }
        
        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) {
            inflater.Inflate(Resource.Menu.claims_menu, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }
       
        public override bool OnOptionsItemSelected(IMenuItem item) {
            switch (item.ItemId) {
                case Resource.Id.action_favorite:
                    ShowFavoritesDialog();
                    break;
                case Resource.Id.action_filter:
                    ToggleFilterDialog();
                    break;
            }

            // The base class still gets every item, including the two handled here.
            return base.OnOptionsItemSelected(item);
        }
        
        private void ToggleFilterDialog() {
            ToggleFilterDialog(null, null);
        }
        /// <summary>
        /// Each toggle first calls LoadFilterDialog, and only then acts on the flag's current
        /// value.
        /// </summary>
        private void ToggleFilterDialog(object sender, EventArgs args) {
            ViewModel.LoadFilterDialog();

            // This block runs only when the panel is about to open. A member or provider list with
            // two or fewer entries gets its spinner made non-clickable and non-focusable.
            if (!_claimsFiterIsVisible) {
                if (ViewModel.CompleteMembers != null && ViewModel.CompleteMembers.Count <= 2) {
                    var member = _view.FindViewById<MvxSpinner>(Resource.Id.claims_viewMembers);
                    member.Clickable = false;
                    member.Focusable = false;
                }

                if (ViewModel.Providers != null && ViewModel.Providers.Count <= 2) {
                    var provider = _view.FindViewById<MvxSpinner>(Resource.Id.claims_viewProviders);
                    provider.Clickable = false;
                    provider.Focusable = false;
                }
            }

            // When opening, the panel becomes Visible and clickable. When closing, it becomes
            // Invisible and not clickable, so it no longer takes touches.
            _claimsFilterLayout.Clickable = !_claimsFiterIsVisible;
            _claimsFilterLayout.Visibility = _claimsFiterIsVisible ? ViewStates.Invisible : ViewStates.Visible;
            _claimsFiterIsVisible = !_claimsFiterIsVisible;
        }
        
        /// <summary>
        /// Sends three events with the same action and category, one each for the date range,
        /// member and provider choices, for example "date_range_used:" followed by the view model's
        /// answer.
        /// </summary>
        private void DoSearchAnalytics() {
            SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress, ViewModel.GeneralPresenter.AnalyticsClaimsSearch, $"date_range_used:{ViewModel.AnalyticsSearchUsedDateRange()}");
            SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress, ViewModel.GeneralPresenter.AnalyticsClaimsSearch, $"member_selected:{ViewModel.AnalyticsSearchUsedMember()}");
            SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress, ViewModel.GeneralPresenter.AnalyticsClaimsSearch, $"provider_selected:{ViewModel.AnalyticsSearchUsedProvider()}");
        }

        private void ShowFavoritesDialog() {
            // The popup opens only for a non-null SavedClaims that passes IsValid; otherwise a
            // toast says there are none.
            if (ViewModel.SavedClaims != null && ViewModel.SavedClaims.IsValid()) {
                var display = Activity.WindowManager.DefaultDisplay;
                var size    = new Android.Graphics.Point();
                // The screen size is read from the default display and passed to the popup
                // together with the main claims layout as its anchor.
                display.GetSize(size);

                _favoritesWindow = new SavedClaimsPopupWindow(Activity, this);
                _favoritesWindow.Show(_view.FindViewById<RelativeLayout>(Resource.Id.claims_mainClaimView), size, ViewModel.SavedClaims);
            } else {
                Toast.MakeText(Activity, "You currently have no Saved Claims", ToastLength.Short).Show();
            }
        }
        
        private void PropertyChanged(object sender, PropertyChangedEventArgs e) {
            switch (e.PropertyName) {
                case "SavedClaims":
                    // Rebuilding is not needed here: notifying the current adapter redraws the
                    // rows so their saved state and icons follow.
                    _adapter.NotifyDataSetChanged();
                    break;

                case "ClaimsInView":
                    // A null ClaimsInView compares as false, so the empty message is shown for
                    // both a null and an empty list.
                    _tvEmptyMsg.Visibility = ViewModel.ClaimsInView?.Count > 0 ? ViewStates.Gone : ViewStates.Visible;
                    break;

                case "SortExpression":
                    // Sorting is not blocked here; while results are still loading, the user only
                    // gets a toast.
                    if (ViewModel.IsLoadingResults)
                        Toast.MakeText(Activity, "Please wait for results to load before sorting.", ToastLength.Short).Show();

                    break;

                case "IsLoadingResults":
                    _progress.Visibility = ViewModel.IsLoadingResults ? ViewStates.Visible : ViewStates.Gone;

                    break;
            }
        }
        
        // *** This region has relevance to the ListItem Buttons  *** //
        // -►
        public void OnListItemSelected(ClaimGroup item) {
            // Only the first claim in the group decides whether the detail screen opens.
            if (item.Claims[0].ShowClaimDetails) {
                ViewModel.ShowClaimDetail(item);
            }
        }

        /// <summary>
        /// The terms dialog cannot be cancelled. Its OK button calls OnSaveItemSelected again,
        /// which brings the save dialog back for the same item.
        /// </summary>
        public void ShowTerms(ClaimGroup item) {
            Android.App.AlertDialog alert = new AlertDialog.Builder(Activity).Create();
            alert.SetTitle(GeneralPresenter.TermsTitle);
            alert.SetMessage(GeneralPresenter.TermsBody);
            alert.SetCancelable(false);
            alert.SetButton(ViewModel.GeneralPresenter.Ok, (sender, args) => {
                alert.Hide();
                alert = null;
                OnSaveItemSelected(item);
            });
            alert.Show();
        }

        /// <summary>
        /// A claim that is already saved always asks before removal. An unsaved claim shows the
        /// save dialog only when ShouldPromptUserForSavedClaims returns false; otherwise it is
        /// saved at once. The analytics event is sent only for saves, never for removals.
        /// </summary>
        public void OnSaveItemSelected(ClaimGroup item) {
            if (item.SavedClaim) {
                Android.App.AlertDialog alert = new AlertDialog.Builder(Activity).Create();
                alert.SetTitle(ViewModel.GeneralPresenter.RemoveClaimAlertTitle);
                alert.SetMessage(ViewModel.GeneralPresenter.RemoveClaimAlertBody);
                alert.SetCancelable(false);
                alert.SetButton(ViewModel.GeneralPresenter.Ok, (sender, args) => {
                    alert.Hide();
                    alert = null;
                    // The flag is flipped on the item before SaveClaim, so the view model receives
                    // the item in its new state.
                    item.SavedClaim = !item.SavedClaim;
                    ViewModel.SaveClaim(item);
                });
                alert.SetButton2(ViewModel.GeneralPresenter.Cancel, (sender, args) => {
                    alert.Hide();
                    alert = null;
                });
                alert.Show();
            } else {
                if (!ViewModel.ShouldPromptUserForSavedClaims()) {
                    View    alertView        = View.Inflate(Activity, Resource.Layout.view_alert_check_box, null);
                    CheckBox alertCheckBox    = alertView.FindViewById<CheckBox>(Resource.Id.alertCheckBox);
                    alertCheckBox.SetText(Resource.String.saved_claims_saved_preference);
                    Button alertTermsBtn = alertView.FindViewById<Button>(Resource.Id.alert_termsButton);
                    alertTermsBtn.Text = GeneralPresenter.TermsButtonShow;

                    Android.App.AlertDialog alert = new AlertDialog.Builder(Activity).Create();
                    alert.SetTitle(ViewModel.GeneralPresenter.SavedClaimsAlertTitle);
                    alert.SetMessage(ViewModel.GeneralPresenter.SavedClaimsAlertBody);
                    alert.SetView(alertView);
                    alert.SetCancelable(false);
                    // The terms button dismisses the save dialog and opens the terms dialog. The
                    // save only happens when the user comes back through the terms dialog's OK.
                    alertTermsBtn.Click += (sender, args) => {
                        alert.Dismiss();
                        alert = null;
                        ShowTerms(item);
                    };
                    alert.SetButton(ViewModel.GeneralPresenter.Ok, (sender, args) => {
                        alert.Hide();
                        alert = null;
                        // The preference is only ever set to true, when the box is checked;
                        // leaving the box unchecked leaves the stored preference unchanged.
                        if (alertCheckBox.Checked) ViewModel.SetSavedClaimPromptPreference(true);
                        
                        item.SavedClaim = !item.SavedClaim;
                        ViewModel.SaveClaim(item);

                        SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress, ViewModel.GeneralPresenter.AnalyticsSaveClaim, "Claims Search");
                    });
                    alert.SetButton2(ViewModel.GeneralPresenter.Cancel, (sender, args) => {
                        alert.Hide();
                        alert = null;
                    });
                    alert.Show();
                } else {
                    item.SavedClaim = !item.SavedClaim;
                    ViewModel.SaveClaim(item);

                    SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress, ViewModel.GeneralPresenter.AnalyticsSaveClaim, "Claims Search");
                }
            }
        }
        // ◄-
        // *** END: This region has relevance to the ListItem Buttons  *** //

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth) {
            // The picker's month is zero-based, so 1 is added: monthOfYear 0 with day 15 in 2024
            // becomes 15 January 2024.
            var date = new DateTime(year, monthOfYear + 1, dayOfMonth);
            ExtensionMethods.LogInfo($"Date Selected: {date.GetShortDate()}");
            
            if (_endDateEdit)
                ViewModel.EndDate = date;
            else
                ViewModel.StartDate = date;
        }

        /// <summary>
        /// Returns true to consume the back press only while the filter panel is shown, closing it.
        /// Otherwise it returns false and leaves the press to the caller.
        /// </summary>
        public bool BackPressed() {
            if (!_claimsFiterIsVisible) return false;
            ExtensionMethods.LogInfo("ClaimsFilter is Visible and back pressed");
            ToggleFilterDialog();
            return true;
        }

        // ISavedClaimHandler  -►
        public void ShowSavedClaim(ClaimGroup claim) {
            ViewModel.ShowClaimDetail(claim);
        }

        public void ClearAllClaims() {
            ViewModel.ClearAllClaims();
        }
        // ◄-
    }
    
    /// <summary>
    /// Inflates the claims_item layout for each row and passes row and favorite-button taps back to
    /// the owning ClaimsView.
    /// </summary>
    public class ClaimsSearchResultsAdapter : MvxAdapter
    {
        /// <summary>
        /// Null when one of the framework constructors is used, in which case the click handlers in
        /// GetView have no fragment to call.
        /// </summary>
        private readonly ClaimsView _parent;
        
        // This is required by the framework; otherwise we get
        //  'Unable to find a constructor that takes the X parameters.'
        public ClaimsSearchResultsAdapter(Context context) : base(context) {
        }
        public ClaimsSearchResultsAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext) {
        }
        public ClaimsSearchResultsAdapter(Context context, IMvxAndroidBindingContext bindingContext, ClaimsView parent) : base(context, bindingContext) {
            _parent = parent;
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId) {
            // The templateId passed in is ignored, so every row uses claims_item.
            return base.GetBindableView(convertView, dataContext, parent, Resource.Layout.claims_item);
        }

        public ClaimGroup GetClaimItem(int position) {
            // Returns null when the item at that position is not a ClaimGroup.
            return GetRawItem(position) as ClaimGroup;
        }

        public override View GetView(int position, View convertView, ViewGroup parent) {
            var claim = GetClaimItem(position);

            var view = base.GetView(position, convertView, parent);

            // Handlers are attached only to newly inflated rows, so a recycled row keeps one
            // handler per button instead of gaining another each time it is reused. The handlers
            // read the row position from the view's tag instead of capturing it.
            if (convertView == null) {
				var layout = view.FindViewById<LinearLayout>(Resource.Id.item_claim_layout);
				layout.Click += (sender, args) => {
					var tag = ((View) sender).Tag as MvxJavaContainer<int>;
					if (tag != null) _parent.OnListItemSelected(GetClaimItem(tag.Object));
				};

				var button = view.FindViewById<Button>(Resource.Id.item_favorite_button);
				button.Click += (sender, args) => {
					var tag = ((View) sender).Tag as MvxJavaContainer<int>;
					if (tag != null) _parent.OnSaveItemSelected(GetClaimItem(tag.Object));

				};
			}

            // Set the tag here, because other calls on this view may require this object
			view.FindViewById<LinearLayout>(Resource.Id.item_claim_layout).Tag = new MvxJavaContainer<int>(position);
			// The tags are rewritten on every call, so a recycled row reports its current
			// position, not the one it was created for.
			view.FindViewById<Button>(Resource.Id.item_favorite_button).Tag = new MvxJavaContainer<int>(position);

			// When the item is not a ClaimGroup, the row is returned with only its tags set and
			// its images and status untouched.
			if (claim == null) return view;

			// A group icon is shown for more than one claim, and the single icon for one claim or
			// none. The status image shows completed only for the exact string "Completed".
			view.FindViewById<ImageView>(Resource.Id.item_favorite_image).SetImageResource(claim.Claims.Count > 1 ? Resource.Drawable.savedClaimsGroup : Resource.Drawable.savedClaims);
			view.FindViewById<ImageView>(Resource.Id.item_status_image).SetImageResource(claim.Status == "Completed" ? Resource.Drawable.claimCompleted : Resource.Drawable.claimInProcess);
			
			RelativeLayout statusLayout = view.FindViewById<RelativeLayout>(Resource.Id.listViewClaimStatusLayout);
			// Invisible rather than Gone, so the status area keeps its space in rows that show
			// claim details.
			if (claim.IsShowClaimDetails) {
				statusLayout.Visibility = ViewStates.Invisible;
			} else {
				statusLayout.Visibility = ViewStates.Visible;
			}

			return view;
		}
	}

    /// <summary>
    /// Maps false to Gone and true to Visible, so hidden views take no layout space.
    /// </summary>
    public class BooleanToVisibiltyValueConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {

            if (value == false) {
                return ViewStates.Gone;
            }

            return ViewStates.Visible;
        }
    }
}
