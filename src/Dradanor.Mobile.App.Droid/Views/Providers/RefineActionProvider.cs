/*
 * Shows a funnel icon in the action bar with a submenu of the active refinements. Each submenu
 * entry, along with "Clear All" and "Filter", publishes a ClearRefinementMessage through the
 * MvvmCross messenger. OnPrepareSubMenu builds a map from each entry's title to its facet, and
 * OnMenuItemClick uses that map to turn a clicked title back into the facet to clear.
 */
using Android.Content;
using AndroidX.Core.View;
using Dradanor.Mobile.App.Core.Messages;
using Dradanor.Mobile.App.Core.Models.Providers;
using Dradanor.Mobile.App.Droid.Helpers;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;

namespace Dradanor.Mobile.App.Droid.Views.Providers
{
    public class RefineActionProvider : ActionProvider, IMenuItemOnMenuItemClickListener
    {
        private readonly Context _context;
        /// <summary>
        /// Maps each submenu title to its facet. It is rebuilt every time the submenu is prepared,
        /// so lookups match the entries currently shown.
        /// </summary>
        private Dictionary<string, FacetModel> _refinementHash;

        public List<FacetModel> Refinements { get; set; }

        public override bool HasSubMenu { get { return true; } }

        public RefineActionProvider(Context context) : base(context) { _context = context; }

        public override View OnCreateActionView()
        {
            var img = new ImageView(_context);
            img.SetImageResource(DradanorResources.Drawable.funnelResult);

            return img;
        }

        public override void OnPrepareSubMenu(ISubMenu subMenu)
        {
            // Rebuilt from scratch on each opening, so stale refinements never remain. With
            // Refinements null, the submenu stays empty.
            subMenu.Clear();

            if (Refinements != null)
            {
                _refinementHash = new Dictionary<string, FacetModel>();

                foreach (var item in Refinements)
                {
                    // The title is the facet key plus its first value, or nothing after the colon
                    // when Values is empty.
                    var text = item.FormattedKey + ": " + item.Values.FirstOrDefault()?.FormattedValue;

                    // Titles must be unique, because Dictionary.Add throws if two refinements
                    // produce the same text.
                    _refinementHash.Add(text, item);

                    subMenu.Add(text).SetIcon(DradanorResources.Drawable.closeBlackResult).SetOnMenuItemClickListener(this);
                }

                // "Clear All" appears only with two or more refinements; with one, its own entry
                // clears it.
                if (Refinements.Count > 1)
                    subMenu.Add("Clear All").SetIcon(DradanorResources.Drawable.clearResult).SetOnMenuItemClickListener(this);

                subMenu.Add("Filter").SetIcon(DradanorResources.Drawable.dropdownBlack).SetOnMenuItemClickListener(this);
            }
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            var messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            // Matching is by title text, so these literals must equal the ones used in
            // OnPrepareSubMenu.
            if (item.TitleFormatted.ToString() == "Clear All")
            {
                messenger.Publish(new ClearRefinementMessage(this, RefinementGroupConstants.ClearAll.ToString()));
            }
            else if (item.TitleFormatted.ToString() == "Filter")
            {
                messenger.Publish(new ClearRefinementMessage(this, RefinementGroupConstants.Filters.ToString()));
            }
            else
            {
                // A title not found in the map leaves facet null, and nothing is published.
                _refinementHash.TryGetValue(item.TitleFormatted.ToString(), out FacetModel facet);

                if (facet != null)
                {
                    messenger.Publish(new ClearRefinementMessage(this, facet.FormattedKey));
                }
            }

            // Always returns true, so the click counts as handled.
            return true;
        }
    }
}
