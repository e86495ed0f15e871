/*
 * Declares an empty interface with no members.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Section
{
    public interface ISubSection
    {
    }
}
