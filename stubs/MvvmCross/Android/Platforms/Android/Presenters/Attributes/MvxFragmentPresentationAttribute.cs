// Stand-in for MvvmCross's fragment presentation attribute: the host activity (its view type or its view model type) and the container view the fragment goes in (MvvmCross is not served here).
namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxFragmentPresentationAttribute : Attribute
    {
        public MvxFragmentPresentationAttribute(Type activityHostViewModelType, int fragmentContentId, bool addToBackStack = false)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
        }

        // Null: the current activity.
        public Type ActivityHostViewModelType { get; }

        public int FragmentContentId { get; }

        public bool AddToBackStack { get; }
    }
}
