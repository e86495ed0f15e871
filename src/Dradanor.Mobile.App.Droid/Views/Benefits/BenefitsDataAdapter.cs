/*
 * Feeds benefit categories to an ExpandableListView, with one group per category and one child row
 * per subcategory. A category with exactly one subcategory reports no children and shows a right
 * arrow, so a tap on it opens that subcategory directly instead of expanding, as BenefitsFragment
 * handles. Other groups show a down arrow when expanded and an up arrow when collapsed.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Models.Benefits;
using Java.Lang;
using Object = Java.Lang.Object;
using String = Java.Lang.String;

namespace Dradanor.Mobile.App.Droid.Views.Benefits
{
    public class BenefitsDataAdapter : BaseExpandableListAdapter 
    {
        private readonly Activity _context;

        /// <summary>
        /// May be null, in which case GroupCount is zero.
        /// </summary>
        private List<BenefitsCategory> _data { get; set; }

        public override int GroupCount
        {
            get
            {
                if (_data != null)
                {
                    return _data.Count;
                }

                return 0;
            }
        }

        public BenefitsDataAdapter(Activity context, List<BenefitsCategory> data)
        {
            _context = context;
            _data = data;
        }
        public override int GetChildrenCount(int groupPosition)
        {
            // Example: two subcategories give 2 children, and a single one gives 0, the same as a
            // null list or null data.
            if (_data == null || _data[groupPosition].SubCategory == null || _data[groupPosition].SubCategory.Count == 1)
            {
                return 0;
            }
            return _data[groupPosition].SubCategory.Count;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            // A recycled convertView is reused and the layout is inflated only when none is given;
            // the label comes from the category's ToString.
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.benefit_group_item_view, null);
            var groupName = view.FindViewById<TextView>(Resource.Id.benefitName);
            groupName.Text = _data[groupPosition].ToString();
            var groupIcon = view.FindViewById<ImageView>(Resource.Id.benefitIcon);

            if (GetChildrenCount(groupPosition) == 0)
            {
                groupIcon.SetImageResource(Resource.Drawable.arrow_right);
            }
            else
            {
                groupIcon.SetImageResource(isExpanded ? Resource.Drawable.arrow_down : Resource.Drawable.arrow_up);
            }
            return view;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, 
                                          ViewGroup parent)
        {
            View view = convertView ?? _context.LayoutInflater.Inflate(Resource.Layout.benefit_child_item_view, null);
            var labelView = view.FindViewById<TextView>(Resource.Id.childBenefitName);
            // Child positions index straight into SubCategory; single-subcategory groups never ask
            // for children because their count is zero.
            labelView.Text = _data[groupPosition].SubCategory[childPosition].Name;

            return view;
        }

        public override Object GetChild(int groupPosition, int childPosition)
        {
            // Returns the subcategory name twice, joined by a "|||" separator, as a Java string.
            return new String(_data[groupPosition].SubCategory[childPosition].Name + "|||" + _data[groupPosition].SubCategory[childPosition].Name);
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            // Ids are plain positions, reported as stable through HasStableIds.
            return childPosition;
        }

        /// <summary>
        /// Typed accessors used by BenefitsFragment's click handlers; an out-of-range position
        /// throws from the list indexer.
        /// </summary>
        public BenefitsCategory GetItem(int groupPosition)
        {
            return _data[groupPosition];
        }

        public BenefitSubCategory GetChildItem(int groupPosition, int childPosition)
        {
            return _data[groupPosition].SubCategory[childPosition];
        }

        public override Object GetGroup(int groupPosition)
        {
            return null;
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }

        public override bool HasStableIds => true;
    }
}
