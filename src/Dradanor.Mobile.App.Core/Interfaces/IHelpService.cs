/*
 * Loads help sections asynchronously and offers a ClearData call that takes no arguments.
 */
using Dradanor.Mobile.App.Core.Models.Help;
using System.Threading.Tasks;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IHelpService
    {
        Task<HelpSectionModel> GetHelpSections();
        void ClearData();
    }
}
