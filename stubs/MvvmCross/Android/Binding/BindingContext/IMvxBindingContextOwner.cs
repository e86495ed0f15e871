// Stand-in for MvvmCross's binding context owner interface (MvvmCross is not served here).
namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }
}
