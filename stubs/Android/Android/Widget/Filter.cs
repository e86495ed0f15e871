// Stand-in for Android.Widget.Filter (the base of an adapter's filter).
namespace Android.Widget
{
    public abstract class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);

        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);

        public class FilterResults : Java.Lang.Object
        {
            public Java.Lang.Object Values;
            public int Count;
        }
    }
}
