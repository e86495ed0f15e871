// Stand-in for MvvmCross's target binding factory registry interface: named target bindings by view type (MvvmCross is not served here).
namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterFactory(Type targetType, string targetName, Func<object, IMvxTargetBinding> creator);

        // The binding registered for the target's most derived type with this name, else one to its public property of
        // this name, else null.
        IMvxTargetBinding CreateBinding(object target, string targetName);
    }
}
