/*
 * Shows a symptom-checker popup whose buttons let the user open saved doctors or find a doctor,
 * and reports the choice through events to any subscriber.
 */
using System;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Droid.Views.Base;
using MvvmCross;
using MvvmCross.Logging;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups;

public class SymptomCallWhenPopupWindow : BasePopupWindow
{
    public event Action SavedDoctorsButtonPressed;
    public event Action FindDoctorButtonPressed;
    public event Action UrgentCareButtonPressed;

    public SymptomCallWhenPopupWindow(Activity context) : base(context) { }

    public void Show(View container, Point size)
    {
        var window = Inflate(Context, Resource.Layout.symptom_checker_call_when_layout, null);
        SetupWindow(window, size, container);

        var savedDoctorsButton = window.FindViewById<Button>(Resource.Id.view_saved_doctors_button);
        // Each action button closes the popup before raising its event, so handlers run after the
        // popup is gone; ?.Invoke skips the call when nobody has subscribed.
        savedDoctorsButton.Click += (sender, args) =>
        {
            CloseModal();
            SavedDoctorsButtonPressed?.Invoke();
        };

        var findDoctorButton = window.FindViewById<Button>(Resource.Id.find_a_doctor_button);
        findDoctorButton.Click += (sender, args) =>
        {
            CloseModal();
            FindDoctorButtonPressed?.Invoke();
        };

        var closeButton = window.FindViewById<Button>(Resource.Id.close_button);
        closeButton.Click += (sender, args) =>
        {
            CloseModal();
        };
    }

    /// <summary>
    /// Calls Pw.Dismiss and then sets Pw to null; the saved-doctors, find-doctor and close buttons
    /// all use it.
    /// </summary>
    private void CloseModal()
    {
        Pw.Dismiss();
        Pw = null;
    }
}
