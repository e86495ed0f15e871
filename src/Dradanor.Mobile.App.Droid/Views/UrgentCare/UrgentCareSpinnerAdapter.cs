/*
 * Supplies a spinner with ProviderNetworkModel entries, displaying each plan's Name. GetView and
 * GetDropDownView both go through GetCustomView, which reuses convertView or inflates
 * listview_item or listview_dropdown_item, fills the dropdown_Name text, and records each distinct
 * view it returns. Dispose disposes every recorded view and then disposes the adapter itself.
 * GetItem returns null, so typed access goes through GetItemAtPosition, and GetPositionOfItem
 * gives the reverse lookup.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.Models.Providers;

namespace Dradanor.Mobile.App.Droid.Views.UrgentCare
{
    public class UrgentCareSpinnerAdapter : BaseAdapter
    {
        private readonly Activity _context;
        private readonly List<ProviderNetworkModel> _plans;
        /// <summary>
        /// Every view handed out, kept so Dispose can release them; the Contains check stops a
        /// recycled convertView from being recorded twice.
        /// </summary>
        private readonly IList<View> _views = new List<View>();

        public UrgentCareSpinnerAdapter(Activity context, List<ProviderNetworkModel> plans)
        {
            _context = context;
            _plans = plans;
        }

        public ProviderNetworkModel GetItemAtPosition(int position)
        {
            // A position outside 0 to Count-1 throws ArgumentOutOfRangeException from the list
            // indexer.
            return _plans[position];
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            // The position itself serves as the item id.
            return position;
        }

        /// <summary>
        /// Compares with ==, so whether a match is found depends on the model's equality operator.
        /// Example: plans [A, B, C] and plan B give 1; a plan that matches none, or a null list,
        /// gives -1.
        /// </summary>
        public int GetPositionOfItem(ProviderNetworkModel plan)
        {
            int index = 0;

            if (_plans == null)
                return -1;

            foreach (ProviderNetworkModel tempPlan in _plans)
            {
                if (tempPlan == plan)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return GetCustomView(position, convertView, parent, false);
        }

        public override View GetDropDownView(int position, View convertView, ViewGroup parent)
        {
            return GetCustomView(position, convertView, parent, true);
        }

        View GetCustomView(int position, View convertView, ViewGroup parent, bool dropdown)
        {
            ProviderNetworkModel plan = GetItemAtPosition(position);

            LayoutInflater inflater = LayoutInflater.From(_context);
            // The layout choice applies only when nothing is recycled; inflating with the parent
            // but attachToRoot false gives the view layout params without attaching it.
            View view = convertView ?? inflater.Inflate(dropdown ? Resource.Layout.listview_dropdown_item : Resource.Layout.listview_item, parent, false);

            // Both layouts are searched for the same id; if a layout lacks it, the text is left
            // unchanged.
            TextView planName = view.FindViewById<TextView>(Resource.Id.dropdown_Name);
            if (planName != null)
            {
                planName.Text = plan.Name;
            }

            if (!_views.Contains(view))
            {
                _views.Add(view);
            }

            return view;
        }

        public override int Count
        {
            get
            {
                // A null plan list counts as zero items, so the spinner requests no positions.
                if (_plans != null)
                {
                    return _plans.Count;
                }
                return 0;
            }
        }

        private void ClearViews()
        {
            foreach (View view in _views)
            {
                view.Dispose();
            }

            _views.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            // Views are disposed before the base disposal.
            ClearViews();
            base.Dispose(disposing);
        }
    }
}
