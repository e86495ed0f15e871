/*
 * Shows a popup where the user types a plan prefix. Show builds a focusable popup that closes on
 * outside touches and fills its texts from GeneralPresenter. It can also prefill the prefix field.
 * When the Done button is pressed with text entered, the prefix goes to the first IFindPlanHandler
 * found, checking the activity before the fragment. In that case the popup stays open until Hide
 * is called. With empty text, or with no handler, Done closes the popup itself. IsVisible is kept
 * in step by the dismiss event, the Done branches and Hide.
 */
using Android.Graphics.Drawables;
using AndroidX.Fragment.App;
using Dradanor.Mobile.App.Droid.Interfaces;
using MvvmCross;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups
{
    public class FindPlanPopupWindow
    {
        private readonly Activity _context;
        /// <summary>
        /// Null when the single-argument constructor was used, so only the activity can handle the
        /// prefix.
        /// </summary>
        private readonly AndroidX.Fragment.App.Fragment _fragment;
        /// <summary>
        /// The popup currently on screen; it is set to null whenever this class dismisses it.
        /// </summary>
        private PopupWindow _pw;
        private EditText _prefixText;

        public FindPlanPopupWindow(Activity context)
        {
            _context = context;
        }

        public FindPlanPopupWindow(Activity context, AndroidX.Fragment.App.Fragment fragment)
        {
            _context = context;
            _fragment = fragment;
        }

        public bool IsVisible { get; set; }

        public void Show(View container, Point size, string prefix = null)
		{
			var window = View.Inflate(_context, Resource.Layout.popup_findplan, null);
            _pw = new PopupWindow(window, size.X, size.Y, true);
            _pw.OutsideTouchable = true;
            // A background drawable is set together with OutsideTouchable, because PopupWindow
            // needs a background to react to outside touches on older platform versions.
            _pw.SetBackgroundDrawable(new BitmapDrawable());
            // DismissEvent fires for every dismissal, including outside taps, so IsVisible becomes
            // false even when Hide is not called.
            _pw.DismissEvent += (sender, args) => IsVisible = false;
            _pw.ShowAtLocation(container, GravityFlags.Center, 0, 0);

            IsVisible = true;
			_prefixText = window.FindViewById<EditText>(Resource.Id.findplan_prefix);
			// With a null prefix, the field keeps whatever text the layout gives it.
			if (prefix != null)
			{
				_prefixText.Text = prefix;
			}

			var generalPresenter = Mvx.IoCProvider.Resolve<GeneralPresenter>();

			window.FindViewById<TextView>(Resource.Id.findplan_title).Text = generalPresenter.ChangePlan;

			window.FindViewById<TextView>(Resource.Id.findplan_helptitle).Text = generalPresenter.PrefixHelpTitle;
			window.FindViewById<TextView>(Resource.Id.findplan_helpbody).Text = generalPresenter.PrefixHelpBody;

            var donebutton = window.FindViewById<Button>(Resource.Id.findplan_donebutton);
            donebutton.Click += (sender, args) =>
            {
                if(!string.IsNullOrEmpty(_prefixText.Text))
                {
                    // If both the activity and the fragment implement the handler, only the
                    // activity receives SetPlan.
                    if(_context is IFindPlanHandler)
                    {
                        (_context as IFindPlanHandler).SetPlan(_prefixText.Text);
                    }
                    else if(_fragment is IFindPlanHandler)
                    {
                        (_fragment as IFindPlanHandler).SetPlan(_prefixText.Text);
                    }
                    else
                    {
                        // No handler can take the prefix, so the popup closes without using it.
                        _pw.Dismiss();
                        _pw = null;
                        IsVisible = false;
                    }
                } 
                else
                {
                    _pw.Dismiss();
                    _pw = null;
                    IsVisible = false;
                }
            };
		}

        public void SetError()
        {
        }

        /// <summary>
        /// Resets IsVisible even when no popup exists.
        /// </summary>
        public void Hide()
        {
            IsVisible = false;
            if (_pw == null)
                return;
            _pw.Dismiss();
			_pw = null;
        }
	}
}
