/*
 * Shows a non-cancelable Android alert with a positive button and an optional negative one, and
 * returns the dialog.
 */
using System;
using Android.App;
using Android.Content;

namespace Dradanor.Mobile.App.Droid.Builders
{
    public class AlertBuilder : IAlertBuilder
    {
        public AlertDialog Show(object context, string title, string message, string positiveButton, Action positiveAction, string negativeButton = null, Action negativeAction = null)
        {
            // Throws ArgumentException when the context is not an Android Context.
            if (context is not Context androidContext)
            {
                throw new ArgumentException("An alert needs an Android context to show in.", nameof(context));
            }

            var alert = new AlertDialog.Builder(androidContext)
                .SetTitle(title)
                .SetMessage(message)
                .SetPositiveButton(positiveButton, (sender, args) => positiveAction?.Invoke())
                .Create();

            // The negative button is added only when its label is given; with a null action it
            // only closes the dialog.
            if (negativeButton != null)
            {
                alert.SetButton2(negativeButton, (sender, args) => negativeAction?.Invoke());
            }

            // Back press and outside touches cannot dismiss it; the user must press a button.
            alert.SetCancelable(false);
            alert.Show();
            return alert;
        }
    }
}
