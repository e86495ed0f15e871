// Stand-in for MvvmCross's typed value converter base: one-way (MvvmCross is not served here).
using System.Globalization;

namespace MvvmCross.Converters
{
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        object IMvxValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value == null ? default : (TFrom)value, targetType, parameter, culture);
        }

        object IMvxValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Subclasses cannot convert back in this stub. In MvvmCross, ConvertBack is virtual.
            throw new NotSupportedException($"{GetType().Name} converts one way only.");
        }

        protected abstract TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture);
    }
}
