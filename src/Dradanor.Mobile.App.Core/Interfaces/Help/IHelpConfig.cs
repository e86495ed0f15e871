/*
 * Supplies the help page address as a string, which is fetched asynchronously.
 */
namespace Dradanor.Mobile.App.Core.Interfaces.Help
{
    public interface IHelpConfig
    {
        Task<string> GetHelpUrl();
    }
}
