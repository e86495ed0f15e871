// Stand-in for MvvmCross's plain property target binding: sets a public property of the target, one way (MvvmCross is not served here).
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxPropertyInfoTargetBinding : MvxTargetBinding<object, object>
    {
        private readonly PropertyInfo _property;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo property)
            : base(target)
        {
            _property = property;
        }

        public override Type TargetType => _property.PropertyType;

        protected override void SetValueImpl(object target, object value)
        {
            _property.SetValue(target, MvxCoercion.To(value, _property.PropertyType));
        }
    }
}
