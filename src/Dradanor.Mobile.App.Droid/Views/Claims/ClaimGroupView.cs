/*
 * Shows a portrait list of claims bound through MvvmCross, lets the user open a claim's detail or
 * save and unsave claims, and opens a popup of saved claims from the menu. OnCreate wires the
 * nested adapter and a weak subscription to the view model. OnResume asks the view model for saved
 * claims, and the resulting SavedClaims change makes the adapter redraw. Each row's click handlers
 * read the row position from a tag and call back into the activity. The activity either forwards
 * to the view model or runs a confirmation, prompt or terms dialog before toggling the claim and
 * calling SaveClaim.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.App;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using Android.Runtime;
using Dradanor.Mobile.App.Core.ViewModels;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.WeakSubscription;
using Android.Graphics;
using Dradanor.Mobile.App.Core.Models.Claims;
using Dradanor.Mobile.App.Core.ViewModels.Claims;
using Dradanor.Mobile.App.Droid.Helpers.Popups;
using System.ComponentModel;

namespace Dradanor.Mobile.App.Droid.Views.Claims
{
    /// <summary>
    /// The parent-activity metadata names the main view, which the up navigation in
    /// OnOptionsItemSelected returns to.
    /// </summary>
    [Activity(
        Label = "My Claims",
        Icon = "@drawable/icon",
        ScreenOrientation = ScreenOrientation.Portrait,
        Name = "dradanor.mobile.app.droid.views.claims.ClaimGroupView")]
    [MetaData("android.support.PARENT_ACTIVITY", Value = "dradanor.mobile.app.droid.views.main.MainView")]

    public class ClaimGroupView : ProtectedView
    {
        private MvxListView _listView;
        private ClaimGroupResultsAdapter _adapter;
        private SavedClaimsPopupWindow _favoritesWindow;
        /// <summary>
        /// Holds the weak subscription made in OnCreate; keeping the token referenced keeps the
        /// subscription alive for the life of the activity.
        /// </summary>
        private IDisposable _propertyChangedToken;

        private ClaimGroupViewModel _viewModel;		//	Private member data for the ViewModel and public getter

        /// <summary>
        /// Casts the base view model once and caches it; if the cast fails the field stays null and
        /// the cast is tried again on the next access.
        /// </summary>
        public ClaimGroupViewModel ViewModel => _viewModel ??= base.ViewModel as ClaimGroupViewModel;   // property

        public ClaimGroupView()
        {
            ScreenName = "Claims Group View";
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetTheme(Resource.Style.Base_Theme_DRADANOR);
            SetContentView(Resource.Layout.view_claims);

            _listView = FindViewById<MvxListView>(Resource.Id.claims_list);
            // The adapter gets this activity as its context because its row click handlers cast
            // the context back to ClaimGroupView.
            _adapter = new ClaimGroupResultsAdapter(this, BindingContext);

            // The adapter is attached only when the layout contains the list; otherwise it exists
            // but shows nothing.
            if (_listView != null)
            {
                _listView.Adapter = _adapter;
            }

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            // Subscribe to view model property changes
            _propertyChangedToken = this.ViewModel.WeakSubscribe(PropertyChanged);
        }

        protected override void OnResume()
        {
            // Runs on every return to the screen, not only on creation, so saved state is
            // requested each time; the adapter redraws once SavedClaims changes.
            base.OnResume();

            // Get the bookmarked Claims
            ViewModel.GetSavedClaims();
        }

        private void PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //  Refresh the list when the saved claims change
            if (e.PropertyName == nameof(ViewModel.SavedClaims))
            {
                // Only a change to SavedClaims redraws the rows; other property changes are
                // ignored here.
                _adapter.NotifyDataSetChanged();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Both handled items still fall through to the base call, so its return value is what
            // the caller sees.
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    // Goes up to the activity named in the parent-activity metadata.
                    NavUtils.NavigateUpFromSameTask(this);
                    break;
                case Resource.Id.menu_favorites_de:
                    ShowFavoritesDialog();
                    break;
            }

            return base.OnOptionsItemSelected(item);
        }

        private void ShowFavoritesDialog()
        {
            // Measures the display in pixels so the popup can be sized against the screen.
            var display = WindowManager.DefaultDisplay;
            Point point = new Point();
            display.GetSize(point);

            // A new popup is built on every menu tap and replaces the previous reference in the
            // field.
            _favoritesWindow = new SavedClaimsPopupWindow(this);
            _favoritesWindow.Show(FindViewById<LinearLayout>(Resource.Id.layout_header), point, ViewModel.SavedClaims);
        }

        public void ShowTerms(Claim item)
        {
            // Title and body come from the static terms text on GeneralPresenter, while the button
            // label comes from the view model's presenter instance.
            var builder = new AlertDialog.Builder(this).Create();
            builder.SetTitle(GeneralPresenter.TermsTitle);
            builder.SetMessage(GeneralPresenter.TermsBody);
            // Not cancelable, so the OK button is the only way to close it.
            builder.SetCancelable(false);
            builder.SetButton(ViewModel.GeneralPresenter.Ok, (sender, args) =>
            {
                builder.Hide();
                builder = null;
                // Reopens the save flow for the same claim; nothing here changes SavedClaim or the
                // prompt preference, so the claim is still unsaved and the save path is taken
                // again.
                OnSaveItemSelected(item);
            });

            builder.Show();
        }

        public void OnSaveItemSelected(Claim item)
        {
            // Three paths: a saved claim asks to confirm removal; an unsaved claim shows the save
            // prompt with its opt-out check box when ShouldPromptUserForSavedClaims returns false,
            // and is saved at once when it returns true.
            if (item.SavedClaim)
            {
                var builder = new AlertDialog.Builder(this).Create();
                builder.SetTitle(ViewModel.GeneralPresenter.RemoveClaimAlertTitle);
                builder.SetMessage(ViewModel.GeneralPresenter.RemoveClaimAlertBody);
                builder.SetCancelable(false);
                builder.SetButton((ViewModel.GeneralPresenter.Ok), (sender, args) =>
                {
                    builder.Hide();
                    builder = null;

                    // The flag is flipped before SaveClaim so the view model receives the new
                    // state; removal sends no analytics event.
                    item.SavedClaim = !item.SavedClaim;

                    ViewModel.SaveClaim(item);
                });
                builder.SetButton2(ViewModel.GeneralPresenter.Cancel, (sender, args) =>
                {
                    builder.Hide();
                    builder = null;
                });

                builder.Show();
            }
            else if (!ViewModel.ShouldPromptUserForSavedClaims())
            {
                // Inflated without a parent because the dialog takes it as its custom view.
                View addSavedClaimView = View.Inflate(this, Resource.Layout.dialog_addsavedclaim, null);

                //  Don't prompt for save again
                var checkBox = addSavedClaimView.FindViewById<CheckBox>(Resource.Id.chkBoxSaveClaim);
                checkBox.SetText(Resource.String.saved_claims_do_not_prompt_check);

                Button buttonLaunchTermsAndConditions = addSavedClaimView.FindViewById<Button>(Resource.Id.buttonLaunchTermsAndconditions);
                buttonLaunchTermsAndConditions.Text = GeneralPresenter.TermsButtonShow;

                var builder = new AlertDialog.Builder(this).Create();
                builder.SetTitle(ViewModel.GeneralPresenter.SavedClaimsAlertTitle);
                builder.SetMessage(ViewModel.GeneralPresenter.SavedClaimsAlertBody);
                builder.SetView(addSavedClaimView);
                builder.SetCancelable(false);

                // Opening the terms hides this dialog; ShowTerms leads back into
                // OnSaveItemSelected once the user taps OK there.
                buttonLaunchTermsAndConditions.Click += delegate
                {
                    builder.Hide();
                    builder = null;
                    ShowTerms(item);
                };

                builder.SetButton((ViewModel.GeneralPresenter.Ok), (sender, args) =>
                {
                    builder.Hide();
                    builder = null;

                    // The opt-out is stored only when the user confirms with OK, and before the
                    // claim is saved; Cancel discards the check box state.
                    if (checkBox.Checked)
                    {
                        //  Don't prompt for save again
                        ViewModel.SetSavedClaimPromptPreference(true);
                    }
                    item.SavedClaim = !item.SavedClaim;

                    ViewModel.SaveClaim(item);

                    SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress, ViewModel.GeneralPresenter.AnalyticsSaveClaim, "Claim Group");
                });
                builder.SetButton2(ViewModel.GeneralPresenter.Cancel, (sender, args) =>
                {
                    builder.Hide();
                    builder = null;
                });

                builder.Show();
            }
            else
            {
                // The prompt is skipped: toggle, save and log the event directly.
                item.SavedClaim = !item.SavedClaim;
                ViewModel.SaveClaim(item);

                SendAnalyticsEvent(ViewModel.GeneralPresenter.AnalyticsButtonPress, ViewModel.GeneralPresenter.AnalyticsSaveClaim, "Claim Group");
            }
        }

        /// <summary>
        /// Row taps end here; navigation to the detail is left to the view model.
        /// </summary>
        public void OnListItemSelected(Claim item)
        {
            ViewModel.ShowClaimDetail(item);
        }
        /// <summary>
        /// Feeds claim rows to the MvxListView and routes each row's clicks back to the owning
        /// ClaimGroupView, so it must be created with that activity as its context.
        /// </summary>
        public class ClaimGroupResultsAdapter : MvxAdapter
        {
            private readonly Context _context;

            public ClaimGroupResultsAdapter(Context context) : base(context)
            {
                _context = context;
            }
            public ClaimGroupResultsAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
            {
                _context = context;
            }

            protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
            {
                // Replaces whatever template id is passed in, so every row uses the single claim
                // item layout.
                templateId = Resource.Layout.item_claims; // template for a single item
                return base.GetBindableView(convertView, dataContext, parent, templateId);
            }

            public Claim GetClaimItem(int position)
            {
                // Returns null when the item at that position is not a Claim.
                return GetRawItem(position) as Claim;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                var claim = GetClaimItem(position);

                var view = base.GetView(position, convertView, parent);
                // A null convertView means the row was freshly inflated; handlers are attached
                // only then, so recycled rows do not gain a second handler.
                if (convertView == null)
                {		//	do once
                    // Setup button click listeners in list item
                    view.FindViewById<LinearLayout>(Resource.Id.layout_item).Click += delegate (object sender, System.EventArgs args)
                    {
                        // The position is read from the tag at click time rather than captured,
                        // because a recycled row may now show a different item.
                        if (((View)sender).Tag is MvxJavaContainer<int> container)
                        {
                            ((ClaimGroupView)_context).OnListItemSelected(GetClaimItem(container.Object));
                        }
                    };
                    view.FindViewById<Button>(Resource.Id.button_savedicon).Click += delegate (object sender, System.EventArgs args)
                    {
                        if (((View)sender).Tag is MvxJavaContainer<int> container)
                        {
                            ((ClaimGroupView)_context).OnSaveItemSelected(GetClaimItem(container.Object));
                        }
                    };
                }
                // Tag the click targets with the item position
                view.FindViewById<LinearLayout>(Resource.Id.layout_item).Tag = new MvxJavaContainer<int>(position);
                // Tags are reset on every call, recycled views included, so they always hold the
                // row's current position; a view first built for position 0 and reused at position
                // 7 reports 7.
                view.FindViewById<Button>(Resource.Id.button_savedicon).Tag = new MvxJavaContainer<int>(position);

                //  Set status icon images
                if (claim != null)
                {
                    var statusImage = view.FindViewById<ImageView>(Resource.Id.ivStatusIcon);
                    // Only the exact string "Completed" shows the check icon; any other status,
                    // including null or a different letter case, shows the progress icon.
                    statusImage.SetImageResource(claim.Status == "Completed" ? Resource.Drawable.icon_check : Resource.Drawable.icon_progress);
                }

                return view;
            }
        }
    }
}
