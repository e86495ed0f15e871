// Stand-in for MvvmCross's Android binding inflation helper (MvvmCross is not served here).
using Android.Views;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public static class MvxBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
        {
            var context = owner.BindingContext as IMvxAndroidBindingContext
                ?? throw new InvalidOperationException($"{owner.GetType().Name} has no Android binding context.");
            return context.BindingInflate(resourceId, viewGroup);
        }
    }
}
