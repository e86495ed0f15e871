// Stand-in for MvvmCross's registration helpers of custom target bindings (MvvmCross is not served here).
namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public static class MvxTargetBindingFactoryRegistryExtensions
    {
        public static void RegisterCustomBindingFactory<TView>(this IMvxTargetBindingFactoryRegistry registry, string customName, Func<TView, IMvxTargetBinding> creator)
            where TView : class
        {
            registry.RegisterFactory(typeof(TView), customName, target => creator((TView)target));
        }
    }
}
