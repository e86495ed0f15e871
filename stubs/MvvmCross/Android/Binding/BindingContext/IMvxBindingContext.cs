// Stand-in for MvvmCross's binding context interface: the data context and the bindings made against it (MvvmCross is not served here).
namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }

        void AddBinding(object target, MvxBindingDescription description);

        void ClearAllBindings();
    }
}
