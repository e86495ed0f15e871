/*
 * Wraps a non-cancelable Android progress dialog with a fixed "Loading..." message behind one
 * Visible property that binding can set to show or hide it.
 */
using Android.App;
using Android.Content;

namespace Dradanor.Mobile.App.Droid.Helpers
{
    public class BindableProgressDialog
    {
        private readonly ProgressDialog _dialog;

        public BindableProgressDialog(Context context)
        {
            _dialog = new ProgressDialog(context);
            _dialog.SetMessage("Loading...");
            _dialog.SetCancelable(false);
        }

        public bool Visible
        {
            get => _dialog.IsShowing;
            set
            {
                // Ignores values equal to the current state, so setting true twice never calls
                // Show twice and setting false on a hidden dialog does nothing.
                if (value == _dialog.IsShowing)
                {
                    return;
                }

                if (value)
                {
                    _dialog.Show();
                }
                else
                {
                    _dialog.Dismiss();
                }
            }
        }
    }
}
