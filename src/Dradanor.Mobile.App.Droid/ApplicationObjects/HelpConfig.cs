/*
 * Gives the help page URL by appending "help" to the public site URL, so the configured URL needs
 * its trailing slash. The task is already complete when returned.
 */
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces.Help;

namespace Dradanor.Mobile.App.Droid.ApplicationObjects
{
    public class HelpConfig : IHelpConfig
    {
        private const string HelpPage = "help";

        private readonly AppConfig _appConfig;

        public HelpConfig(AppConfig appConfig)
        {
            _appConfig = appConfig;
        }

        public Task<string> GetHelpUrl()
        {
            return Task.FromResult($"{_appConfig.PublicSiteUrl}{HelpPage}");
        }
    }
}
