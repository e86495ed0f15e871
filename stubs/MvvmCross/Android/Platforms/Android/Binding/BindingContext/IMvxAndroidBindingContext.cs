// Stand-in for MvvmCross's Android binding context interface: inflates layouts with their MvxBind attributes bound to the data context (MvvmCross is not served here).
using Android.Views;
using MvvmCross.Binding.BindingContext;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        LayoutInflater LayoutInflater { get; set; }

        View BindingInflate(int resourceId, ViewGroup viewGroup);
    }
}
