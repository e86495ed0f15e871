namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public static class CommandExtensions
    {
    }
}
