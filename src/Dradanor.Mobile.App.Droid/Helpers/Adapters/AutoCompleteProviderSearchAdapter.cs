/*
 * Supplies rows for a provider-search autocomplete list, bolding the first case-insensitive match
 * of the search term inside each suggestion. SearchList and SearchTerm are static, so every
 * instance shares them, and each new adapter replaces SearchList.
 */
using System;
using System.Collections.Generic;
using AndroidX.AppCompat.App;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;

namespace Dradanor.Mobile.App.Droid.Helpers.Adapters;

public class AutoCompleteProviderSearchAdapter : ArrayAdapter<string>
{
    public static IList<string> SearchList;

    public static string SearchTerm;

    public AutoCompleteProviderSearchAdapter(Context context, IList<string> searchList)
        : base(context, 0, searchList)
    {
        SearchList = searchList;
    }

    /// <summary>
    /// A new filter object is created on every read of this property.
    /// </summary>
    public override Filter Filter { get { return new CustomSearchFilter(); } }

    public override View GetView(int position, View convertView, ViewGroup parent)
    {
        if (convertView == null)
        {
            convertView = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.autocomplete_layout, parent, false);
            // The gray background is applied only when a row is first inflated; recycled rows
            // already have it.
            convertView.SetBackgroundColor(Color.LightGray);
        }

        var title = convertView.FindViewById<TextView>(Resource.Id.textViewName);
        var str = GetItem(position);

        if (!string.IsNullOrEmpty(SearchTerm))
        {
            // Both strings are lowered before an ordinal search. For the item "Main Clinic" and
            // the term "cli", start is 5 and end is 8, so "Cli" becomes bold.
            var start = str.ToLower().IndexOf(SearchTerm.ToLower(), StringComparison.Ordinal);
            var end = start + SearchTerm.Length;
            if (start != -1)
            {
                ISpannable spannable = new SpannableString(str);
                spannable.SetSpan(new StyleSpan(TypefaceStyle.Bold), start, end,
                            SpanTypes.ExclusiveExclusive);
                title.TextFormatted = spannable;
            }
            else
            {
                title.SetText(str.ToString(), TextView.BufferType.Spannable);
            }
        }
        else
        {
            title.SetText(str.ToString(), TextView.BufferType.Spannable);
        }

        return convertView;
    }
}
