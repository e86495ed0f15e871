// Stand-in for MvvmCross's binding value conversion: a bound value made fit for the property it is written to (MvvmCross is not served here).
using System.Globalization;

namespace MvvmCross.Binding.Bindings
{
    internal static class MvxCoercion
    {
        public static object To(object value, Type type)
        {
            if (value == null)
            {
                return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? Activator.CreateInstance(type) : null;
            }

            if (type.IsInstanceOfType(value))
            {
                return value;
            }

            if (type == typeof(string))
            {
                return value.ToString();
            }

            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
            {
                return value is string name ? Enum.Parse(target, name) : Enum.ToObject(target, value);
            }

            return Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
        }
    }
}
