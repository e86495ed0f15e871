// Stand-in for MvvmCross's target binding factory registry (MvvmCross is not served here).
namespace MvvmCross.Binding.Bindings.Target.Construction
{
    internal class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly List<(Type TargetType, string TargetName, Func<object, IMvxTargetBinding> Creator)> _factories = new List<(Type, string, Func<object, IMvxTargetBinding>)>();

        public void RegisterFactory(Type targetType, string targetName, Func<object, IMvxTargetBinding> creator)
        {
            _factories.RemoveAll(f => f.TargetType == targetType && f.TargetName == targetName);
            _factories.Add((targetType, targetName, creator));
        }

        public IMvxTargetBinding CreateBinding(object target, string targetName)
        {
            var factory = _factories
                .Where(f => f.TargetName == targetName && f.TargetType.IsInstanceOfType(target))
                .OrderByDescending(f => Depth(f.TargetType))
                .Select(f => f.Creator)
                .FirstOrDefault();
            if (factory != null)
            {
                return factory(target);
            }

            var property = MvxPropertyLookup.Find(target.GetType(), targetName);
            return property?.CanWrite == true ? new MvxPropertyInfoTargetBinding(target, property) : null;
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (var current = type.BaseType; current != null; current = current.BaseType)
            {
                depth++;
            }

            return depth;
        }
    }
}
