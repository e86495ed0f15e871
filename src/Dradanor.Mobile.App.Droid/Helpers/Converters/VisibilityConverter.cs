/*
 * Binding converter where true yields Visible and false yields Collapsed, so a hidden view also
 * gives up its layout space.
 */
using System.Globalization;
using MvvmCross.Plugin.Visibility;
using MvvmCross.UI;

namespace Dradanor.Mobile.App.Droid.Helpers.Converters;

public class VisibilityConverter : MvxBaseVisibilityValueConverter<bool>
{
    protected override MvxVisibility Convert(bool value, object parameter, CultureInfo culture)
    {
        if (!value)
            return MvxVisibility.Collapsed;

        return MvxVisibility.Visible;
    }
}
