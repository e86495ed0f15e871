/*
 * Contract for showing an Android alert with one or two buttons and returning the dialog.
 */
using System;
using Android.App;

namespace Dradanor.Mobile.App.Droid.Builders
{
    public interface IAlertBuilder
    {
        AlertDialog Show(object context, string title, string message, string positiveButton, Action positiveAction, string negativeButton = null, Action negativeAction = null);
    }
}
