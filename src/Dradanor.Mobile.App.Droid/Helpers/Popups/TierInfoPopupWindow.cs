/*
 * Shows a full-screen popup that explains the provider cost tiers. Each tier's label is bolded at
 * the start of its paragraph, and the section heading is bold. Show returns at once while
 * IsShowing is set, and it sets the flag only after the window is built, so repeated calls do not
 * open a second copy.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Models;
using Dradanor.Mobile.App.Droid.Interfaces;
using MvvmCross;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups;

public class TierInfoPopupWindow : BasePopupWindow
{
    /// <summary>
    /// Reused as scratch space for each section's styled text in turn.
    /// </summary>
    private SpannableString _spannableString;
    public TierInfoPopupWindow(Activity context) : base(context) { }

    public void Show(View container)
    {
        if (IsShowing)
            return;

        var window = Inflate(Context, Resource.Layout.tier_info_layout, null);
        // Sized to the full default display through GetSize.
        SetupWindow(window, GetSize(), container);

        //TIER ONE
        var sectionIntroOneText = window.FindViewById<TextView>(Resource.Id.introOneTextView);
        _spannableString = new SpannableString("Enhanced Tier 1 ($) In network preferred: For Precision Blue members only! Visits to PCP and Specialist providers in this tier will have the lowest copayment and you’ll get the most out of your benefits.Always choose Enhanced Tier 1 providers when you can in the Precision Blue network.Certain restrictions apply for Enhanced Tier 1.\n");
        // The span end is a hard-coded character count. Here 41 covers "Enhanced Tier 1 ($) In
        // network preferred:" through its colon, so any edit to that label must also update the
        // number.
        _spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, 41, SpanTypes.ExclusiveExclusive);
        sectionIntroOneText.TextFormatted = _spannableString;

        //TIER TWO
        var sectionIntroTwoText = window.FindViewById<TextView>(Resource.Id.introTwoTextView);
        _spannableString = new SpannableString("Tier 1 ($) In network preferred: Visits to providers in this tier will cost less and you'll get the most out of your benefits. Always choose a Tier 1 provider when you can.\n");
        // 32 ends the bold at the colon of "Tier 1 ($) In network preferred:".
        _spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, 32, SpanTypes.ExclusiveExclusive);
        sectionIntroTwoText.TextFormatted = _spannableString;

        //TIER THREE
        var sectionIntroThreeText = window.FindViewById<TextView>(Resource.Id.introThreeTextView);
        _spannableString = new SpannableString("Tier 2 ($$) Out of network preferred: Visits to providers in this tier will cost you more. Go here if a Tier 1 Provider is not available.\n");
        // 37 ends the bold right after "Out of network preferred:".
        _spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, 37, SpanTypes.ExclusiveExclusive);
        sectionIntroThreeText.TextFormatted = _spannableString;

        //TIER FOUR
        var sectionIntroFourText = window.FindViewById<TextView>(Resource.Id.introFourTextView);
        _spannableString = new SpannableString("Tier 3 ($$$) Out of network non preferred: Visits to providers in this tier will cost you the most. Try not to go here if possible.\n");
        // 42 ends the bold right after "Out of network non preferred:".
        _spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, 42, SpanTypes.ExclusiveExclusive);
        sectionIntroFourText.TextFormatted = _spannableString;

        //NAME FOR SECTION
        var nameForSection = window.FindViewById<TextView>(Resource.Id.sectionNameTextView);
        _spannableString = new SpannableString("What Do These Tiers Mean?\n");
        // Here the whole heading, trailing newline included, is bold, because the end is the
        // string's own length.
        _spannableString.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, _spannableString.Length(), SpanTypes.ExclusiveExclusive);
        nameForSection.TextFormatted = _spannableString;

        var shareButton = window.FindViewById<Button>(Resource.Id.shareButton);
        // This button only hides the popup.
        shareButton.Click += (sender, args) =>
        {
            Hide();
        };

        IsShowing = true;
    }

    private Point GetSize()
    {
        var display = Context.WindowManager.DefaultDisplay;
        var size = new Point();
        // GetSize fills the point with the display's width and height in pixels.
        display.GetSize(size);
        return size;
    }
}
