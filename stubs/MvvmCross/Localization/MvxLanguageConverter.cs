// Stand-in for MvvmCross's "Language" value converter: the text of the parameter key from the bound language binder (MvvmCross is not served here).
using System.Globalization;
using MvvmCross.Converters;

namespace MvvmCross.Localization
{
    public class MvxLanguageConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((IMvxLanguageBinder)value).GetText((string)parameter);
        }
    }
}
