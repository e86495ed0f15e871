using System;
using Android.App;
using Android.Content;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups
{
    public class LocationServiceDialog : BaseServiceDialog
    {
        public LocationServiceDialog(Activity context) : base(context)
        {
        }

        /// <summary>
        /// Both actions are optional, and each one runs before the dialog hides.
        /// </summary>
        public void Show(Action positiveAction = null, Action negativeAction = null)
        {
            Dialog.SetTitle(GeneralPresenter.LocationServices);
            Dialog.SetMessage(GeneralPresenter.LocationServicesDescription);
            // The user must choose a button. Back and outside taps don't close it.
            Dialog.SetCancelable(false);

            //Positive button.
            Dialog.SetButton(GeneralPresenter.EnableLocationServices, (s, args) =>
            {
                // Opens the system location settings screen.
                var intent = new Intent(Android.Provider.Settings.ActionLocationSourceSettings);
                Context.StartActivity(intent);
                positiveAction?.Invoke();
                Hide();
            });

            //Negative button.
            Dialog.SetButton2(GeneralPresenter.IgnoreLocationServices, (s, args) =>
            {
                negativeAction?.Invoke();
                Hide();
            });

            base.Show();
        }
    }

}
