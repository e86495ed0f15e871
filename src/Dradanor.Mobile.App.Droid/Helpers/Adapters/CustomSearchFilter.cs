/*
 * An Android filter that filters nothing: it reports the adapter's shared list count, zero when
 * the list is null, and publishes only the typed text into the adapter's static SearchTerm.
 */
using Android.Widget;

namespace Dradanor.Mobile.App.Droid.Helpers.Adapters;

public class CustomSearchFilter : Filter
{
    protected override FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
    {
        return new FilterResults
        {
            Count = AutoCompleteProviderSearchAdapter.SearchList?.Count ?? 0
        };
    }

    protected override void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results)
    {
        AutoCompleteProviderSearchAdapter.SearchTerm = constraint?.ToString();
    }
}
