/*
 * Carries a latitude and longitude pair, stored exactly as given with no range check or rounding.
 */
using MvvmCross.Plugin.Messenger;

namespace Dradanor.Mobile.App.Core.Messages;

public class LocationMessage : MvxMessage
{
    public double Latitude { get; private set; }
    public double Longitude { get; private set; }

    public LocationMessage(object sender, double lat, double lng)
        : base(sender)
    {
        Latitude = lat;
        Longitude = lng;
    }
}
