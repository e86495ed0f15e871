/*
 * Fills the shared AlertDialog with connectivity text and three buttons. Two buttons open the
 * Wi-Fi or wireless settings screens and then run positiveAction. The third runs negativeAction.
 * Every button closes the dialog afterwards.
 */
using System;
using Android.App;
using Android.Content;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups
{
	public class ConnectivityServiceDialog : BaseServiceDialog
	{
		public ConnectivityServiceDialog(Activity context) : base(context)
		{
		}

		/// <summary>
		/// Each call replaces the title, message and button handlers on the same dialog before
		/// showing it.
		/// </summary>
		public void Show(Action positiveAction = null, Action negativeAction = null)
		{
			Dialog.SetTitle(GeneralPresenter.ConnectivityServices);
			Dialog.SetMessage(GeneralPresenter.ConnectivityServicesDescription);
			// Back presses and outside taps do not close the dialog, so only one of the buttons
			// can.
			Dialog.SetCancelable(false);

			//Positive button. Open Wi-Fi settings.
			Dialog.SetButton(GeneralPresenter.EnableWifiService, (s, args) =>
			{
				var intent = new Intent(Android.Provider.Settings.ActionWifiSettings);
				Context.StartActivity(intent);
				positiveAction?.Invoke();
				Hide();
			});

			//Mid button. Open cellular settings.
			Dialog.SetButton2(GeneralPresenter.EnableMobileNetworkService, (s, args) =>
			{
				var intent = new Intent(Android.Provider.Settings.ActionWirelessSettings);
				Context.StartActivity(intent);
				// This button runs the same positiveAction as the Wi-Fi button.
				positiveAction?.Invoke();
				Hide();
			});

			//Negative button. Closes this dialog window.
			Dialog.SetButton3(GeneralPresenter.IgnoreConnectivityServices, (s, args) =>
			{
				negativeAction?.Invoke();
				Hide();
			});

			base.Show();
		}
	}

}
