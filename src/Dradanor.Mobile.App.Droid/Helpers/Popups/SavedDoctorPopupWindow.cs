/*
 * Shows a popup of saved doctors with each one's name, specialty and distance. A row tap or the
 * close button calls Pw.Dismiss and then sets Pw to null. A tapped row's ProviderModel is then
 * passed to the popup's context if the context implements ISavedDoctorHandler; there is no
 * fragment route.
 */
using System;
using System.Linq;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.Models.Providers;
using Dradanor.Mobile.App.Droid.Interfaces;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups;

public class SavedDoctorPopupWindow : BasePopupWindow
{
    public SavedDoctorPopupWindow(Activity context) : base(context) { }

    public void Show(View container, Point size, SavedDoctorsModel doctors)
    {
        var window = Inflate(Context, Resource.Layout.saved_doctors_layout, null);
        SetupWindow(window, size, container);

        var countText = window.FindViewById<TextView>(Resource.Id.count_text);
        // The count label shows the model's NumberOfRecords value as given, rather than counting
        // the list.
        countText.Text = doctors.NumberOfRecords;

        var button = window.FindViewById<Button>(Resource.Id.close_button);
        button.Click += (sender, args) =>
        {
            Pw.Dismiss();
            Pw = null;
        };

        var listView = window.FindViewById<ListView>(Resource.Id.saved_doctors_list);
        // ToList takes a snapshot of SavedProviders, so later changes to the model's collection do
        // not reach this adapter.
        var adapter = new SavedDoctorsAdapter(Context, doctors.SavedProviders.ToList());
        listView.Adapter = adapter;
        listView.ItemClick += (sender, args) =>
        {
            Pw.Dismiss();
            Pw = null;

            // Only the context is checked for ISavedDoctorHandler; if it does not implement it, a
            // tap just closes the popup.
            if (Context as ISavedDoctorHandler is not null)
            {
                (Context as ISavedDoctorHandler).ShowSavedProvider(adapter.GetItemAtPosition(args.Position));
            }
        };
    }
}

/// <summary>
/// Adapter for saved providers. GetItem returns null, so typed rows come from GetItemAtPosition,
/// and each item ID equals its position.
/// </summary>
public class SavedDoctorsAdapter : BaseAdapter
{
    readonly Activity _context;
    readonly System.Collections.Generic.List<ProviderModel> _doctors;

    public SavedDoctorsAdapter(Activity context, System.Collections.Generic.List<ProviderModel> doctors)
    {
        _context = context;
        _doctors = doctors;
    }

    public ProviderModel GetItemAtPosition(int position)
    {
        return _doctors[position];
    }

    public override Java.Lang.Object GetItem(int position)
    {
        return null;
    }

    public override long GetItemId(int position)
    {
        return position;
    }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        var currentItem = GetItemAtPosition(position);
        var inflater = LayoutInflater.From(_context);

        // Recycled rows are reused, and all three text fields are overwritten on every call.
        var rowView = convertView ?? inflater.Inflate(Resource.Layout.saved_doctors_detail_layout, parent, false);

        var name = rowView.FindViewById<TextView>(Resource.Id.doctor_name);
        name.Text = currentItem.FullName;

        var specialty = rowView.FindViewById<TextView>(Resource.Id.doctor_specialty);
        specialty.Text = currentItem.Specialty;

        var distance = rowView.FindViewById<TextView>(Resource.Id.doctor_distance);
        distance.Text = currentItem.DistanceString;

        return rowView;
    }

    public override int Count
    {
        // A null list counts as empty.
        get { return _doctors is null ? 0 : _doctors.Count; }
    }
}
