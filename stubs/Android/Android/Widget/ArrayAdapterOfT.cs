// Stand-in for Android.Widget.ArrayAdapter<T>.
using Android.Content;

namespace Android.Widget
{
    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects)
            : base(context, textViewResourceId, objects as System.Collections.IList ?? objects.ToList())
        {
        }

        public new T GetItem(int position) => (T)ItemAt(position);
    }
}
