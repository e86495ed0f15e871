/*
 * Empty interface with no members to implement.
 */
namespace Dradanor.Mobile.App.Core.ApplicationObjects.Logging
{
    public interface ILogConfiguration
    {
    }
}
