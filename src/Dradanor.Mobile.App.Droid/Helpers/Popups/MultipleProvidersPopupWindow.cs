/*
 * Shows a popup listing several providers found at one address. The popup's title gives the count,
 * and the adapter below turns each ProviderModel into a row. Done closes the popup. Tapping a row
 * closes it and, when the host activity is a ProviderSearchResultsView, passes the tapped model to
 * that view model's ShowProviderDetail.
 */
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.Models.Providers;
using System;
using System.Collections.Generic;
using Dradanor.Mobile.App.Droid.Views.Providers;

namespace Dradanor.Mobile.App.Droid.Helpers.Popups
{
	public class MultipleProvidersPopupWindow : BasePopupWindow
	{
		private ListView _listView;

		public MultipleProvidersPopupWindow(Activity context) : base(context)
		{
		}

		public void Show(View container, Point size, List<ProviderModel> doctors)
		{
			var window = View.Inflate(Context, Resource.Layout.popup_multipleproviders, null);
			SetupWindow(window, size, container);

			var titleText = window.FindViewById<TextView>(Resource.Id.multipleproviders_title);
			// For three providers the title reads "3 matches at this address".
			titleText.Text = $"{doctors.Count} matches at this address";

			var doneButton = window.FindViewById<Button>(Resource.Id.multipleproviders_donebutton);
			doneButton.Click += OnDone;

			_listView = window.FindViewById<ListView>(Resource.Id.multipleproviders_list);
			var adapter = new MultipleProvidersAdapater(Context, doctors);
			_listView.Adapter = adapter;
			_listView.ItemClick += OnListItemClicked;

		}

		/// <summary>
		/// Dismisses directly rather than through Hide, so IsShowing is not touched.
		/// </summary>
		private void OnDone(object sender, EventArgs args)
		{
			Pw.Dismiss();
			Pw = null;

		}

		private void OnListItemClicked(object sender, AdapterView.ItemClickEventArgs args)
		{
			// The popup closes before the activity type is checked, so it closes even when no
			// detail can be shown.
			Pw.Dismiss();
			Pw = null;
			var providerSearchResultsView = Context as ProviderSearchResultsView;
			if (providerSearchResultsView == null) 
				return;

			// Row positions match indices in the provider list, so args.Position selects the
			// tapped model.
			var adapter = (MultipleProvidersAdapater)_listView.Adapter;
			providerSearchResultsView.ViewModel.ShowProviderDetail(adapter.GetItemAtPosition(args.Position));

		}

	}

	/// <summary>
	/// Adapter that shows each ProviderModel as a row with name, specialty and distance, reading
	/// straight from the list it was given.
	/// </summary>
	public class MultipleProvidersAdapater : BaseAdapter
	{
		private readonly Activity _context;
		private readonly List<ProviderModel> _doctors;

		public MultipleProvidersAdapater(Activity context, List<ProviderModel> doctors)
		{
			_context = context;
			_doctors = doctors;
		}

		/// <summary>
		/// Indexes the list directly, so an out-of-range position throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public ProviderModel GetItemAtPosition(int position)
		{
			return _doctors[position];
		}

		/// <summary>
		/// Returns null for every position; callers read models through GetItemAtPosition instead.
		/// </summary>
		public override Java.Lang.Object GetItem(int position)
		{
			return null;
		}

		public override long GetItemId(int position)
		{
			// The row position doubles as its id.
			return position;
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var doctor = GetItemAtPosition(position);

			var inflater = LayoutInflater.From(_context);
			// A recycled row view is reused, and only its three text fields are overwritten.
			var view = convertView ?? inflater.Inflate(Resource.Layout.providerlist_item, parent, false);
			view.FindViewById<TextView>(Resource.Id.providerlist_item_name).Text = doctor.FullName;
			view.FindViewById<TextView>(Resource.Id.providerlist_item_speciality).Text = doctor.Specialty;
			view.FindViewById<TextView>(Resource.Id.providerlist_item_distance).Text = doctor.DistanceString;

			return view;
		}

		public override int Count
		{
			// A null list is shown as zero rows.
			get { return _doctors == null ? 0 : _doctors.Count; }
		}
	}
}
