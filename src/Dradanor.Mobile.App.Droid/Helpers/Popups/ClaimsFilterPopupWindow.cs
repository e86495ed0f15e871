/*
 * Shows the claims filter layout in a popup of the requested size, centred on the container. Its
 * Done button simply closes the popup through the base Hide.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Droid.Views.Base;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups
{
    public class ClaimsFilterPopupWindow : BasePopupWindow
    {
        public ClaimsFilterPopupWindow(Activity context) : base(context)
        {
        }

        public ClaimsFilterPopupWindow(Activity context, MvxProtectedFragment fragment) : base(context, fragment)
        {
        }

        public void Show(View container, Point size)
		{
			var window = View.Inflate(Context, Resource.Layout.popup_claimsfilter, null);
			// The window is already on screen before the Done handler is attached.
			SetupWindow(window, size, container);
            var doneButton = window.FindViewById<Button>(Resource.Id.claims_donebutton);

            doneButton.Click += (sender, args) =>
			{
				Hide();
			};

		}

	}
}
