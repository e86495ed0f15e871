/*
 * Searches urgent care providers for the chosen provider network near the device location and
 * shows the results as a list or a map. OnCreateView wires the paging list, requests the map
 * asynchronously, picks a location provider and subscribes to view-model changes. While no results
 * exist, OnResume requests location updates and runs Update; the first fix becomes
 * ViewModel.Location and updates stop. A Plan or Location change runs Search once a network name
 * and a valid location both exist, a ProviderNetworks change without a chosen network opens the
 * filter dialog, and a SearchResults change refreshes the list or the map. HandleDataLoaded clears
 * the loading flag that gates paging.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using AndroidX.Core.Content;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces.Services;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Enums;
using Dradanor.Mobile.App.Core.Models.Helpers;
using Dradanor.Mobile.App.Core.Models.Providers;
using Dradanor.Mobile.App.Core.ViewModels.UrgentCare;
using Dradanor.Mobile.App.Droid.Helpers.Popups;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.WeakSubscription;
using AlertDialog = Android.App.AlertDialog;
using Fragment = AndroidX.Fragment.App.Fragment;
using IMenu = Android.Views.IMenu;
using IMenuItem = Android.Views.IMenuItem;
using Task = System.Threading.Tasks.Task;

namespace Dradanor.Mobile.App.Droid.Views.UrgentCare
{
    public class UrgentCareView : BaseFragment<UrgentCareViewModel>, IOnMapReadyCallback, GoogleMap.IOnCameraMoveListener, ILocationListener
    {
        private Dialog _filterDialog;
        private UrgentCareSpinnerAdapter _spinnerAdapter;
        private IMenuItem _swapViewItem;
        private ViewFlipper _viewFlipper;
        private ViewFlipper _topBarFlipper;
        /// <summary>
        /// Set when a page load starts and cleared when a DataLoadedMessage from
        /// UrgentCareViewModel arrives; while set it blocks further paging and the scroll-to-top on
        /// new results.
        /// </summary>
        private bool _isLoading;
        private SupportMapFragment _mapFragment;
        /// <summary>
        /// Marker id to provider, rebuilt by every PopulateMap so info-window taps can find the
        /// provider.
        /// </summary>
        private Dictionary<string, ProviderModel> _providerMarkerMap;
        private ListView _listView;
        private ProgressBar _progress;
        private GoogleMap _map;
        /// <summary>
        /// Collects every marker position so the camera can be fitted to all of them.
        /// </summary>
        private LatLngBounds.Builder _builder;
        /// <summary>
        /// True after PopulateMap adds at least one marker; the next camera move fits the bounds
        /// once and clears it.
        /// </summary>
        private bool _firstRun;
        private LinearLayout _mapLayout;
        private ILocationServicesCheckerService _locationServiceChecker;
        private LocationManager _locationManager;
        /// <summary>
        /// Name of the best enabled provider; null when none is enabled, in which case OnResume
        /// requests no updates.
        /// </summary>
        private string _locationProvider;
        private IDisposable _propertyChangedToken;

        public override string Title => ViewModel.Title;

        public UrgentCareView()
        {
            // Keeps this fragment instance across configuration changes, so fields such as _map
            // and _providerMarkerMap survive.
            RetainInstance = true;
            ScreenName = "Urgent Care Fragment";
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.view_propersearch, null);


            HasOptionsMenu = true;

            _viewFlipper = view.FindViewById<ViewFlipper>(Resource.Id.TabViewFlipper);
            _topBarFlipper = view.FindViewById<ViewFlipper>(Resource.Id.TopBarFlipper);

            _listView = view.FindViewById<ListView>(Resource.Id.PropersearchTabList);
            _progress = view.FindViewById<ProgressBar>(Resource.Id.ProgressBar);
            _progress.Visibility = ViewStates.Visible;

            InitializeListView();

            _mapLayout = view.FindViewById<LinearLayout>(Resource.Id.rowlayoutmap);
            // The map fragment is looked up among the child fragments first and then in the parent
            // manager; GetMapAsync calls OnMapReady once the map exists.
            _mapFragment = ChildFragmentManager.FindFragmentById(Resource.Id.map).JavaCast<SupportMapFragment>();

            if (_mapFragment == null)
            {
                _mapFragment = ParentFragmentManager.FindFragmentById(Resource.Id.map).JavaCast<SupportMapFragment>();
            }

            _mapFragment.GetMapAsync(this);

            InitializeLocationManager();

            SetupDefaultBindings(inflater);

            // The async lambda awaits PropertyChanged. The token is stored because the weak
            // subscription ends once its token is collected.
            _propertyChangedToken = ViewModel.WeakSubscribe(async (sender, e) => await PropertyChanged(sender, e));

            return view;
        }

        private void CheckLocationServices()
        {
            _locationServiceChecker = Mvx.IoCProvider.Resolve<ILocationServicesCheckerService>();
            // When location services are off, a dialog is shown whose first action leaves the
            // screen through OnBackPressed.
            if (!_locationServiceChecker.AreLocationServicesEnabled(Activity))
            {
                new LocationServiceDialog(Activity).Show(() => { Activity.OnBackPressed(); }, null);
            }
        }

        public override async void OnResume()
        {
            base.OnResume();

            // Once results exist, resuming does nothing more: no new location request and no
            // reload.
            if (ViewModel.SearchResults != null)
                return;

            if (_locationProvider != null)
            {
                // At least 2000 ms and 1 metre between updates, with this fragment as the
                // listener.
                _locationManager.RequestLocationUpdates(_locationProvider, 2000, 1, this);
            }

            // Update is awaited before location services are checked and saved doctors are loaded.
            await ViewModel.Update();
            CheckLocationServices();
            ViewModel.SavedProviderViewModel.GetSavedDoctors();
        }

        public override void OnPause()
        {
            base.OnPause();
            _locationManager.RemoveUpdates(this);
        }

        public void InitializeListView()
        {
            if (_listView == null)
            {
                return;
            }
            _listView.ScrollStateChanged += async (sender, args) =>
            {
                if (_isLoading)
                    return;

                ExtensionMethods.LogInfo($"LAST VISIBLE: {_listView.LastVisiblePosition} {_listView.Count}");

                // Loads the next page when 25 or fewer rows remain past the last visible one and
                // not all records are loaded. Example: 40 rows, last visible 20, NumRecords 100:
                // 40-20=20 ≤ 25 and 39 < 99, so LoadMore runs; with NumRecords 40, 39 < 39 fails
                // and paging stops.
                if (_listView.Count - _listView.LastVisiblePosition <= 25 && _listView.Count - 1 < ViewModel.SearchResults.Result.NumRecords - 1)
                {
                    _isLoading = true;
                    // IsFirstRun is false for page loads and set to true before a fresh Search.
                    ViewModel.IsFirstRun = false;
                    _progress.Visibility = ViewStates.Visible;
                    await ViewModel.LoadMore();
                }
            };
        }

        private async Task PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Plan and Location changes apply the same rule from both sides, so whichever of
            // network name and valid location arrives last starts the search.
            if (e.PropertyName == nameof(ViewModel.Plan))
            {
                if (!string.IsNullOrEmpty(ViewModel?.ProviderNetwork?.Name))
                {
                    if (ViewModel?.Location.IsValid() ?? false)
                    {
                        ViewModel.IsFirstRun = true;
                        if (_topBarFlipper.DisplayedChild == 0)
                        {
                            // The top bar moves off its first child only once; later searches
                            // leave it as it is.
                            _topBarFlipper.ShowNext();
                        }
                        await ViewModel.Search();
                    }
                }
            }

            if (e.PropertyName == nameof(ViewModel.Location))
            {
                if (ViewModel?.Location.IsValid() ?? false)
                {
                    if (!string.IsNullOrEmpty(ViewModel?.ProviderNetwork?.Name))
                    {
                        ViewModel.IsFirstRun = true;
                        if (_topBarFlipper.DisplayedChild == 0)
                        {
                            _topBarFlipper.ShowNext();
                        }
                        await ViewModel.Search();
                    }
                }
            }

            if (e.PropertyName == nameof(ViewModel.ProviderNetworks) && ViewModel.ProviderNetworks.Any())
            {
                // With networks loaded but no network or no ShortName chosen, the user is made to
                // pick one.
                if (ViewModel.ProviderNetwork == null || ViewModel.ProviderNetwork.ShortName == null)
                {
                    ShowFilterDialog();
                }
            }

            if (e.PropertyName == nameof(ViewModel.SearchResults))
            {
                if (ViewModel.SearchResults == null)
                    return;

                // In list mode a new result set scrolls to the top, except during paging so
                // appended rows do not jump; in map mode the list selection is reset and the
                // markers are redrawn.
                if (_viewFlipper.DisplayedChild == 0) // if list view
                {
                    if (!_isLoading)
                    {
                        _listView.SmoothScrollToPosition(0);
                    }
                }
                else // if map view
                {
                    _listView.SetSelection(0);
                    PopulateMap();
                }
            }
        }

        protected override void HandleDataLoaded(DataLoadedMessage obj)
        {
            // Exact type match: messages from any other sender type, including subclasses, are
            // ignored.
            if (obj.Sender.GetType() != typeof(UrgentCareViewModel))
                return;

            _isLoading = false;
            _progress.Visibility = ViewStates.Gone;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) {

            inflater.Inflate(Resource.Menu.main, menu);
            // Kept so ShowView can swap its icon between the list and map symbols.
            _swapViewItem = menu.FindItem(Resource.Id.view_swap);

            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The profile item reopens the filter dialog, which also closes it if it is
                // already open; view_swap toggles between list and map.
                case Resource.Id.profile:
                    ShowFilterDialog();
                    break;
                case Resource.Id.view_swap:

                    SwitchView();

                    break;
            }
            return base.OnOptionsItemSelected(item);
        }

        private void SwitchView()
        {
            if (_viewFlipper.DisplayedChild == 0)
            {
                // Switching to the map needs at least one result; otherwise an alert is logged and
                // the list stays.
                if (ViewModel.SearchResults == null || !ViewModel.SearchResults.Result.Results.Any())
                {
                    "There are no results. Please use the filter to select a different plan and try again.".LogAlert();
                    return;
                }
                ShowView(ViewModel.GeneralPresenter.AnalyticsViewMap, Resource.Animation.abc_slide_in_right, Resource.Animation.abc_slide_out_left, 1, Resource.Drawable.ActionbarList);
                PopulateMap();
            }
            else
            {
                ShowView(ViewModel.GeneralPresenter.AnalyticsViewList, Resource.Animation.slide_in_left, Resource.Animation.slide_out_right, 0, Resource.Drawable.ActionbarMap);
                // Going back to the list invalidates the map layout so it redraws.
                _mapLayout.Invalidate();
            }
        }

        private void ShowView(string analyticsValue, int inAnimation, int outAnimation, int position, int icon)
        {
            SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress, analyticsValue, "Urgent Care Search Results");

            // Custom flip animations are loaded only when the SDK level is above 15; on other
            // levels the child changes without them.
            if ((int)Build.VERSION.SdkInt > 15)
            {
                _viewFlipper.InAnimation = AnimationUtils.LoadAnimation(Activity, inAnimation);
                _viewFlipper.OutAnimation = AnimationUtils.LoadAnimation(Activity, outAnimation);
            }

            _viewFlipper.DisplayedChild = position;
            
            _swapViewItem.SetIcon(ContextCompat.GetDrawable(Context, icon));
        }

        private void ShowFilterDialog()
        {
            // Acts as a toggle: when a dialog is already showing, the call dismisses it instead.
            if (_filterDialog == null || !_filterDialog.IsShowing)
            {
                _filterDialog = new Dialog(Activity);
                _filterDialog.RequestWindowFeature(1);
                _filterDialog.SetContentView(Resource.Layout.dialog_org_list);

                // need this check since this can be pressed from profile menu bar too
                if (ViewModel.ProviderNetwork != null && !string.IsNullOrEmpty(ViewModel.ProviderNetwork.Name))
                {
                    _filterDialog.SetCancelable(true);
                }
                else
                {
                    _filterDialog.SetCancelable(false);
                }

                var planSpinner = _filterDialog.FindViewById<Spinner>(Resource.Id.AlertDialogSpinner);
                var doneButton = _filterDialog.FindViewById<Button>(Resource.Id.AlertDialogButton);
                doneButton.Click += (sender, args) =>
                {
                    // The selection is ignored when the model is null or nameless; otherwise the
                    // network is set and the reference is cleared so the next call builds a new
                    // dialog.
                    var planModel = _spinnerAdapter.GetItemAtPosition(planSpinner.SelectedItemPosition);
                    if (planModel == null || string.IsNullOrEmpty(planModel.Name))
                        return;

                    ViewModel.ProviderNetwork = planModel;

                    _filterDialog.Dismiss();
                    _filterDialog = null;
                };

                // A new adapter is built for each dialog from the current ProviderNetworks list.
                _spinnerAdapter = new UrgentCareSpinnerAdapter(Activity, ViewModel.ProviderNetworks);
                planSpinner.Adapter = _spinnerAdapter;

                if (ViewModel.ProviderNetwork != null && !string.IsNullOrEmpty(ViewModel.ProviderNetwork.Name))
                {
                    // The current network is matched by Name, not by reference, and the first
                    // match wins.
                    var index = ViewModel.ProviderNetworks.IndexOf(ViewModel.ProviderNetworks.FirstOrDefault(t => t.Name == ViewModel.ProviderNetwork.Name));

                    planSpinner.SetSelection(index);
                }

                _filterDialog.Show();
            }
            else
            {
                _filterDialog.Dismiss();
                _filterDialog = null;
            }

        }

        public void OnMapReady(GoogleMap googleMap)
        {
            _map = googleMap;
            _map.MyLocationEnabled = true;
            // Results may already be present when the map arrives, so markers are drawn right
            // away.
            PopulateMap();
        }

        private void PopulateMap()
        {
            // Does nothing until both the map and a non-empty result set exist; since OnMapReady,
            // SearchResults changes and SwitchView all call it, whichever comes last draws the
            // markers.
            if (_map == null || ViewModel.SearchResults == null || !ViewModel.SearchResults.Result.Results.Any())
            {
                return;
            }
            // Old markers are cleared, and the lookup and bounds are rebuilt from scratch.
            _map.Clear();
            _providerMarkerMap = new Dictionary<string, ProviderModel>();
            _builder = new LatLngBounds.Builder();
            foreach (ProviderModel provider in ViewModel.SearchResults.Result.Results)
            {
                var tempMarker = CreateMarker(provider);
                if (tempMarker != null)
                {
                    var marker = _map.AddMarker(tempMarker);
                    _providerMarkerMap.Add(marker.Id, provider);
                    _builder.Include(tempMarker.Position);
                }
            }
            // Set only when at least one marker was added, so the bounds builder is never built
            // with no points.
            _firstRun = _providerMarkerMap.Count > 0;
            _map.SetOnCameraMoveListener(this);
            // Removing before adding keeps exactly one handler across repeated PopulateMap calls.
            _map.InfoWindowClick -= MapOnInfoWindowClick;
            _map.InfoWindowClick += MapOnInfoWindowClick;
        }

        private void MapOnInfoWindowClick(object sender, GoogleMap.InfoWindowClickEventArgs infoWindowClickEventArgs)
        {
            if (_providerMarkerMap.TryGetValue(infoWindowClickEventArgs.Marker.Id, out var provider))
            {
                ViewModel.ShowProviderDetail(provider);
            }
        }

        private MarkerOptions CreateMarker(ProviderModel provider)
        {
            // Providers whose latitude or longitude is exactly 0 get no marker; for example (0,
            // -80) is skipped. Hospitals get ic_pin_h and all others ic_pin_d.
            if (Math.Abs(provider.LatitiudeDouble) > 0 && Math.Abs(provider.LongitudeDouble) > 0)
            {
                var markerOptions = new MarkerOptions();
                markerOptions.SetPosition(new LatLng(provider.LatitiudeDouble, provider.LongitudeDouble));
                markerOptions.SetTitle(provider.FullName);
                markerOptions.SetIcon(BitmapDescriptorFactory.FromResource(provider.ProviderType == ProviderType.Hospital ? Resource.Drawable.ic_pin_h : Resource.Drawable.ic_pin_d));
                return markerOptions;
            }
            return null;
        }

        /// <summary>
        /// Same one-shot bounds fit as OnCameraMove.
        /// </summary>
        public void OnCameraChange(CameraPosition position)
        {
            if (_map == null || !_firstRun)
                return;

            _firstRun = false;
            var tempBounds = _builder.Build();
            _map.MoveCamera(CameraUpdateFactory.NewLatLngBounds(tempBounds, 75));
        }

        public void OnCameraMove()
        {
            if (_map == null || !_firstRun)
                return;

            _firstRun = false;
            var tempBounds = _builder.Build();
            // Fits all markers with 75 pixels of padding; _firstRun is cleared first, so later
            // moves by the user are left alone.
            _map.MoveCamera(CameraUpdateFactory.NewLatLngBounds(tempBounds, 75));
        }

        void InitializeLocationManager()
        {
            // Coarse accuracy at medium power; with enabledOnly true, GetBestProvider returns only
            // an enabled provider, or null.
            _locationManager = (LocationManager)Activity.GetSystemService(Android.Content.Context.LocationService);
            Criteria locationCriteria = new Criteria
            {
                Accuracy = Accuracy.Coarse,
                PowerRequirement = Power.Medium
            };

            _locationProvider = _locationManager.GetBestProvider(locationCriteria, true);
        }

        public void OnLocationChanged(Location location)
        {
            // Only the first fix is used, because updates are removed right after. When the view
            // model raises the Location change, PropertyChanged can start a search.
            ViewModel.Location = new LocationModel(location.Latitude, location.Longitude);
            _locationManager.RemoveUpdates(this);
        }

        /// <summary>
        /// Provider and status callbacks are required by ILocationListener and do nothing here.
        /// </summary>
        public void OnProviderDisabled(string provider)
        {
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, Availability status, Bundle extras)
        {
        }
    }
}
