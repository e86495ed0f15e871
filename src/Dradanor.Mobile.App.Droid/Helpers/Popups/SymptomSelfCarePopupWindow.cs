/*
 * Shows a self-care advice popup, with the advice title as its heading and its formatted HTML in a
 * WebView. It uses the same detail layout as the symptom image popup.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Models.SymptomChecker;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups;
public class SymptomSelfCarePopupWindow : BasePopupWindow
{
    public SymptomSelfCarePopupWindow(Activity context) : base(context) { }

    public void Show(View container, Point size, SymptomCheckerAdvice advice)
    {
        var window = Inflate(Context, Resource.Layout.symptom_checker_detail_layout, null);
        SetupWindow(window, size, container);

        var titleTextView = window.FindViewById<TextView>(Resource.Id.detail_title_text);
        titleTextView.Text = advice.Title;

        var webview = window.FindViewById<WebView>(Resource.Id.detailWebview);
        // The advice HTML is passed in as a string with UTF-8 text/html encoding rather than
        // fetched from a URL.
        webview.LoadData(advice.FormattedSymptomCheckerAdviceHtml(""), "text/html", "UTF-8");

        var closeButton = window.FindViewById<Button>(Resource.Id.close_button);
        closeButton.Click += (sender, args) =>
        {
            Pw.Dismiss();
            Pw = null;
        };
    }
}
