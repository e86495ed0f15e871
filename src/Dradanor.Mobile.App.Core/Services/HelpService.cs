/*
 * Supplies the help and FAQ sections, preferring the server copy and falling back to a locally
 * stored one. GetHelpSections fetches from the public base address and saves a non-null result
 * under Filename. On a null result or an exception it loads the saved copy instead. Every path
 * then passes the model to UpdateText, which overwrites one subsection's text, and ClearData
 * deletes the saved copy.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.Help;
using Dradanor.Mobile.App.Core.Utils;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.Services
{
    public class HelpService : BaseDataService, IHelpService
    {
        readonly AppConfig _appConfig;

        public override string Filename => "FaqData";

        public HelpService(IHttpClientService httpClientService, ILocalDataService localDataService):base(httpClientService, localDataService)
        {
            // The base constructor has already stored localDataService, so this call only checks
            // the argument.
            localDataService.ThrowIfNull(nameof(localDataService));
             _appConfig = Mvx.IoCProvider.Resolve<AppConfig>();
        }

        public async Task<HelpSectionModel> GetHelpSections()
        {
            var address = $"{_appConfig.PublicUriBase}{HelpSectionModel.UriEndPoint}";
            #pragma warning disable IDE0059 // Unnecessary assignment of a value
            HelpSectionModel helpSections = null;
            #pragma warning restore IDE0059 // Unnecessary assignment of a value
            try
            {
                // Passing false sends the request without the bearer token or the extra headers,
                // but still through the retry policy.
                helpSections = await _httpClientService.GetAsync<HelpSectionModel>(address, false);
                if (helpSections != null)
                {
                    // UpdateText runs after this write and again after every cache read, so the
                    // replacement text is applied to whichever copy is returned.
                    _localDataService.WriteData<HelpSectionModel>(Filename, helpSections);
                }
                else
                {
                    helpSections = _localDataService.GetData<HelpSectionModel>(Filename, false);
                }

                UpdateText(helpSections);
            }
            catch(Exception e)
            {
                // This branch also covers the offline case, because GetAsync rethrows once its
                // retries are spent; the URL is logged before falling back to the saved copy.
                Dictionary<string, string> logProperties = new Dictionary<string, string>()
                {
                    {LogApplicationObject.CLASS, nameof(HelpService)},
                    {LogApplicationObject.METHOD, nameof(GetHelpSections)},
                    {"URL", address }
                };
                Logger.Log(LogType.Error, e, logProperties);
                helpSections = _localDataService.GetData<HelpSectionModel>(Filename, false);
                UpdateText(helpSections);
            }
            return helpSections;
        }

        public void ClearData()
        {
            _localDataService.ClearData(Filename);
        }

        /// <summary>
        /// Replaces the text of subsection 08_FindADoctor, but only inside section
        /// 05_MemberServices; a null model or section list is skipped.
        /// </summary>
        void UpdateText(HelpSectionModel model)
        {
            model?.HelpModels?.ForEach(x =>
            {
                if(x.Id.Equals("05_MemberServices"))
                {
                    x.SubsectionList.ForEach(y =>
                    {
                        if (y.Id.Equals("08_FindADoctor"))
                        {
                            y.Text = "Please visit our online provider directory at healthplan.example which is updated daily, lists the thousands of doctors and hospitals who participate in the Example Health network.";
                        }
                    });
                }
            });
        }
    }
}
