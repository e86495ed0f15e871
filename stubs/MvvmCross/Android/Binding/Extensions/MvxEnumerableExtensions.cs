// Stand-in for MvvmCross's helpers on untyped item lists, as adapters and spinners use them (MvvmCross is not served here).
using System.Collections;

namespace MvvmCross.Binding.Extensions
{
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable items)
        {
            if (items is ICollection collection)
            {
                return collection.Count;
            }

            var count = 0;
            var enumerator = items.GetEnumerator();
            while (enumerator.MoveNext())
            {
                count++;
            }

            return count;
        }

        public static object ElementAt(this IEnumerable items, int position)
        {
            if (items is IList list)
            {
                return list[position];
            }

            var enumerator = items.GetEnumerator();
            for (var i = 0; enumerator.MoveNext(); i++)
            {
                if (i == position)
                {
                    return enumerator.Current;
                }
            }

            throw new ArgumentOutOfRangeException(nameof(position));
        }

        public static int GetPosition(this IEnumerable items, object item)
        {
            var position = 0;
            foreach (var candidate in items)
            {
                if (Equals(candidate, item))
                {
                    return position;
                }

                position++;
            }

            return -1;
        }
    }
}
