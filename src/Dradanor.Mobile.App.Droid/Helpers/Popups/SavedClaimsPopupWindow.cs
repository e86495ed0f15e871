/*
 * Shows a popup of the user's saved claims, fetches their details from the claims service, and
 * lets the user open one claim or clear them all. Show builds the window, wires its buttons and
 * starts LoadSavedClaims, which fills the list on the UI thread once the data arrives. Item taps
 * and clear-all requests go to the fragment when it implements ISavedClaimHandler, and otherwise
 * to the activity.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.Claims;
using Dradanor.Mobile.App.Droid.Interfaces;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups;

public class SavedClaimsPopupWindow : BasePopupWindow
{
    /// <summary>
    /// Builds the confirmation dialog and acts as the fallback handler when no fragment handles the
    /// action.
    /// </summary>
    private readonly Activity _context;
    /// <summary>
    /// Null when built with the activity-only constructor; it is checked first for
    /// ISavedClaimHandler.
    /// </summary>
    private readonly BaseFragment _fragment;

    private TextView _countText;

    private ProgressBar _progressBar;
    private View _window;

    private ListView _listView;
    /// <summary>
    /// Set only after claims load successfully, so list rows, and therefore taps, exist only once
    /// the adapter does.
    /// </summary>
    private SavedClaimsAdapter _adapter;

    public SavedClaimsPopupWindow(Activity context) : base(context)
    {
        _context = context;
    }

    public SavedClaimsPopupWindow(Activity context, BaseFragment fragment) : base(context, fragment)
    {
        _context = context;
        _fragment = fragment;
    }

    public void Show(View container, Point size, SavedClaimsModel savedClaims)
    {
        _window = Inflate(Context, Resource.Layout.saved_claims_layout, null);
        SetupWindow(_window, size, container);

        var button = _window.FindViewById<Button>(Resource.Id.close_button);
        button.Click += (sender, args) =>
        {
            Hide();
        };

        _progressBar = _window.FindViewById<ProgressBar>(Resource.Id.progressBar);
        _countText = _window.FindViewById<TextView>(Resource.Id.count_text);
        // This text stays on screen if the saved claims model is null, because loading then
        // returns without touching the views.
        _countText.Text = "Loading...";

        var clear_all_button = _window.FindViewById<Button>(Resource.Id.button_clear_all);
        clear_all_button.Click += (sender, args) =>
        {
            var generalPresenter = Mvx.IoCProvider.Resolve<GeneralPresenter>();
            // The dialog cannot be dismissed by the back button or an outside tap, so the user
            // must choose OK or Cancel.
            Android.App.AlertDialog builder = new Android.App.AlertDialog.Builder(_context).Create();
            builder.SetTitle(generalPresenter.ClearClaimsTitle);
            builder.SetMessage(generalPresenter.ClearClaimsBody);
            builder.SetCancelable(false);
            builder.SetButton(generalPresenter.Ok, (s, a) =>
            {
                builder.Hide();
                builder = null;
                // OK closes the dialog and then clears all claims; Cancel only closes it.
                PerformClearAll();
            });
            builder.SetButton2(generalPresenter.Cancel, (s, a) =>
            {
                builder.Hide();
                builder = null;
            });
            builder.Show();
        };

        _listView = _window.FindViewById<ListView>(Resource.Id.saved_claims_list);
        _listView.ItemClick += (sender, args) =>
        {
            Hide();

            // The popup is hidden first. The chosen group then goes to the fragment if it handles
            // saved claims, and the return keeps the activity from receiving it as well.
            if (_fragment as ISavedClaimHandler is not null)
            {
                (_fragment as ISavedClaimHandler).ShowSavedClaim(_adapter.GetItemAtPosition(args.Position));
                return;
            }

            if (_context as ISavedClaimHandler is not null)
            {
                (_context as ISavedClaimHandler).ShowSavedClaim(_adapter.GetItemAtPosition(args.Position));
            }
        };
        // Loading starts from the UI thread, and the awaited service call posts its view updates
        // back to that thread.
        Context.RunOnUiThread(async () => await LoadSavedClaims(savedClaims));
    }

    public void PerformClearAll()
    {
        Hide();

        if (_fragment as ISavedClaimHandler is not null)
        {
            (_fragment as ISavedClaimHandler).ClearAllClaims();
            return;
        }

        if (_context as ISavedClaimHandler is not null)
        {
            (_context as ISavedClaimHandler).ClearAllClaims();
        }
    }

    /// <summary>
    /// Holds the latest response from the claims service; it is null until the first load
    /// completes.
    /// </summary>
    public ClaimsModel Claims { get; set; }

    async Task LoadSavedClaims(SavedClaimsModel claims)
    {
        if (claims is null)
            return;

        var claimsService = Mvx.IoCProvider.Resolve<IClaimsService>();
        var request = new ClaimsRequestModel();
        var appSession = Mvx.IoCProvider.Resolve<AppSession>();

        // The request carries the ID of every saved claim plus the contract and member codes from
        // the session. Either code is null when the session lacks the object it comes from.
        request.ClaimIdentifiers = claims.SavedClaims.Select(item => item.ClaimId).ToList();
        request.ContractIdentifier = appSession.MemberSummary?.ContractIdentifier;
        request.MemberCode = appSession.ActiveMember?.MemberCode;

        Claims = await claimsService.GetClaims(request);
        Context.RunOnUiThread(() =>
        {
            // A null result or missing ClaimGroups hides the spinner and shows a retry message
            // instead of the list.
            if (Claims?.ClaimGroups == null)
            {
                _progressBar.Visibility = ViewStates.Gone;
                _countText.Text = "Your saved claims could not be loaded. Please try again.";
                return;
            }

            // Groups are ordered by their earliest service date, latest first, so a group whose
            // first service is on day 20 comes before one that starts on day 5. The DateTime? cast
            // makes Min return null for an empty claim list instead of throwing. Null keys, which
            // also come from null groups or null claim lists, sort last.
            _adapter = new SavedClaimsAdapter(Context, Claims.ClaimGroups.OrderByDescending(k => k?.Claims?.Min(t => (DateTime?)t.ServiceDate)).ToList());
            _listView.Adapter = _adapter;
            _progressBar.Visibility = ViewStates.Gone;
            _countText = _window.FindViewById<TextView>(Resource.Id.count_text);
            // Pluralises by count: 1 gives "1 Saved Claim" and 3 gives "3 Saved Claims".
            _countText.Text = string.Format("{0} Saved Claim{1}", Claims.ClaimGroups.Count, Claims.ClaimGroups.Count > 1 ? "s" : string.Empty);
        });
    }
}

/// <summary>
/// Row adapter for saved claim groups. It keeps the list by reference, and Count treats a null list
/// as empty.
/// </summary>
public class SavedClaimsAdapter : BaseAdapter
{
    private readonly AndroidX.Fragment.App.Fragment _fragment;
    private readonly Activity _context;
    private readonly System.Collections.Generic.List<ClaimGroup> _savedClaims;

    public SavedClaimsAdapter(Activity context, System.Collections.Generic.List<ClaimGroup> claims)
    {
        _context = context;
        _savedClaims = claims;
    }

    public SavedClaimsAdapter(Activity context, AndroidX.Fragment.App.Fragment fragment, System.Collections.Generic.List<ClaimGroup> claims)
    {
        _context = context;
        _fragment = fragment;
        _savedClaims = claims;
    }

    public ClaimGroup GetItemAtPosition(int position)
    {
        return _savedClaims[position];
    }

    /// <summary>
    /// Returns null for every position, so callers read rows through GetItemAtPosition; the
    /// position also serves as the item ID.
    /// </summary>
    public override Java.Lang.Object GetItem(int position)
    {
        return null;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var currentItem = GetItemAtPosition(position);
        var inflater = LayoutInflater.From(_context);

        // A recycled row is reused as is. Every text and image below is reassigned, so no values
        // from the row's previous group remain.
        var rowView = convertView ?? inflater.Inflate(Resource.Layout.saved_claims_detail_layout, parent, false);

        var dateText = rowView.FindViewById<TextView>(Resource.Id.claim_date_text);
        dateText.Text = currentItem.GroupClaimDate;
        var providerText = rowView.FindViewById<TextView>(Resource.Id.claim_provider_text);
        providerText.Text = currentItem.Provider;
        var memberText = rowView.FindViewById<TextView>(Resource.Id.claim_member_text);
        memberText.Text = currentItem.FormattedMemberName;

        var statusText = rowView.FindViewById<TextView>(Resource.Id.claim_status_text);
        statusText.Text = currentItem.Status;
        var chargeText = rowView.FindViewById<TextView>(Resource.Id.text_charged_value);
        chargeText.Text = currentItem.ChargedAmount;
        var coveredText = rowView.FindViewById<TextView>(Resource.Id.text_covered_value);
        coveredText.Text = currentItem.CoveredAmount;
        var oweText = rowView.FindViewById<TextView>(Resource.Id.text_owe_value);
        oweText.Text = currentItem.OweAmount;

        var descriptionText = rowView.FindViewById<TextView>(Resource.Id.claim_description);
        descriptionText.Text = currentItem.ChargeDescriptionAlways;

        var image = rowView.FindViewById<ImageView>(Resource.Id.saved_claim_image);
        // This is an exact, case-sensitive match: only the status "Completed" gets the saved_claim
        // icon, and every other status gets the information icon.
        if (currentItem.Status == "Completed")
        {
            image.SetImageResource(Resource.Drawable.saved_claim);
        }
        else
        {
            image.SetImageResource(Resource.Drawable.saved_claim_information);
        }

        return rowView;
    }

    public override int Count
    {
        get { return _savedClaims is null ? 0 : _savedClaims.Count; }
    }
}
