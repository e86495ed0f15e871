/*
 * Turns a provider location model into a Google Maps LatLng from its Latitude and Longitude, so
 * map positions can bind directly to location data.
 */
using System;
using System.Globalization;
using Android.Gms.Maps.Model;
using Dradanor.Mobile.App.Core.Models.Providers;
using MvvmCross.Converters;

namespace Dradanor.Mobile.App.Droid.Helpers.Converters;

public class ProviderLocationToLatLngValueConverter: MvxValueConverter<ProviderLocationModel, LatLng>
{
    protected override LatLng Convert(ProviderLocationModel value, Type targetType, object parameter, CultureInfo culture)
    {
        return new LatLng(value.Latitude, value.Longitude);
    }
}
