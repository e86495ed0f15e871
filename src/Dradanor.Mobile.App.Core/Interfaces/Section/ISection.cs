/*
 * Gives a section a settable list of its ISubSection entries.
 */
using Dradanor.Mobile.App.Core.Interfaces.Section;

namespace Dradanor.Mobile.App.Core.Interfaces.Section
{
    public interface ISection
    {
        List<ISubSection> SubSections { get; set; }
    }
}
