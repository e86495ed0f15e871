// Stand-in for MvvmCross's fluent binding set: the bindings described with Bind(..).For(..).To(..), made in the owner's binding context by Apply (MvvmCross is not served here).
namespace MvvmCross.Binding.BindingContext
{
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource>
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _owner;
        private readonly List<(object Target, Func<MvxBindingDescription> Describe)> _descriptions = new List<(object, Func<MvxBindingDescription>)>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget)
            where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>();
            _descriptions.Add((childTarget, description.ToDescription));
            return description;
        }

        public void Apply()
        {
            var context = _owner.BindingContext ?? throw new InvalidOperationException($"{_owner.GetType().Name} has no binding context.");
            foreach (var (target, describe) in _descriptions)
            {
                context.AddBinding(target, describe());
            }

            _descriptions.Clear();
        }
    }
}
