/*
 * MvvmCross value converter that negates a bound bool: true becomes false, false becomes true.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Dradanor.Mobile.App.Core.Converters;

public class InverseBoolValueConverter : MvxValueConverter<bool, bool>
{
    protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture)
    {
        return !value;
    }
}
