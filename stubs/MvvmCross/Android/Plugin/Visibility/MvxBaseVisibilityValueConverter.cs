// Stand-in for MvvmCross's visibility converter base: the subclass's MvxVisibility as an Android view state (MvvmCross is not served here).
using System.Globalization;
using Android.Views;
using MvvmCross.Converters;
using MvvmCross.UI;

namespace MvvmCross.Plugin.Visibility
{
    public abstract class MvxBaseVisibilityValueConverter<T> : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value is T typed ? typed : default, parameter, culture) == MvxVisibility.Visible ? ViewStates.Visible : ViewStates.Gone;
        }

        protected abstract MvxVisibility Convert(T value, object parameter, CultureInfo culture);
    }
}
