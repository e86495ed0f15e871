// Stand-in for Android.Views.ViewGroup: a view holding child views in order.
using Android.Content;
using Android.Util;

namespace Android.Views
{
    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context)
            : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public int ChildCount => _children.Count;

        public DescendantFocusability DescendantFocusability { get; set; }

        internal override IEnumerable<View> ScreenChildren => _children;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            if (child.ParentGroup != null)
            {
                throw new InvalidOperationException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            }

            // An index past the end appends here. Android throws IndexOutOfBoundsException for an
            // index greater than the child count.
            _children.Insert(index < 0 || index > _children.Count ? _children.Count : index, child);
            child.ParentGroup = this;
        }

        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view))
            {
                view.ParentGroup = null;
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children)
            {
                child.ParentGroup = null;
            }

            _children.Clear();
        }

        internal override View FindViewTraversal(int id)
        {
            if (Id == id)
            {
                return this;
            }

            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }
    }
}
