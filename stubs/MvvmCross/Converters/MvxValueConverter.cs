// Stand-in for MvvmCross's untyped value converter base: one-way unless a subclass converts back (MvvmCross is not served here).
using System.Globalization;

namespace MvvmCross.Converters
{
    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"{GetType().Name} converts one way only.");
        }
    }
}
