/*
 * Loads contact information from the network and keeps a local copy under ContactModel.FileName to
 * fall back on. A successful fetch overwrites the stored copy. A null response, or any exception,
 * returns the stored copy instead. An exception is logged with class, method and URL before that
 * fallback. ClearData removes the stored copy, so a later failed fetch has no saved data to fall
 * back on.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.ApplicationObjects.Logging;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.ContactUs;

namespace Dradanor.Mobile.App.Core.Services.ContactUs
{
    public class ContactUsService : BaseDataService, IContactUsService
    {
        public override string Filename => ContactModel.FileName;

        public ContactUsService(IHttpClientService httpClientService, ILocalDataService localDataService) : base(httpClientService, localDataService)
        {
        }

        public async Task<ContactModel> GetContactInformation()
        {
            var address = ContactModel.GetUri.CreateUrl();
            ContactModel contactModel;
            try
            {
                // Only a non-null response is written, so a failed or empty fetch never overwrites
                // earlier good data.
                contactModel = await _httpClientService.GetAsync<ContactModel>(address);
                if (contactModel != null)
                {
                    _localDataService.WriteData<ContactModel>(Filename, contactModel);
                }
                else
                {
                    // A null response leaves the stored copy untouched and returns it.
                    contactModel = _localDataService.GetData<ContactModel>(Filename, false);
                }
            }
            catch (Exception e)
            {
                // The error is logged before the fallback, so it is recorded even when the stored
                // copy hides it from the caller.
                Dictionary<string, string> logProperties = new Dictionary<string, string>()
                {
                    {LogApplicationObject.CLASS, nameof(ContactUsService)},
                    {LogApplicationObject.METHOD, nameof(GetContactInformation)},
                    {"URL", address }
                };
                Logger.Log(LogType.Error, e, logProperties);
                contactModel = _localDataService.GetData<ContactModel>(Filename, false);
            }
            return contactModel;
        }

        public void ClearData()
        {
            _localDataService.ClearData(Filename);
        }
    }
}
