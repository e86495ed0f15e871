/*
 * Posts a secure inquiry to the business service and supplies a fixed list of US state, territory
 * and armed-forces mail codes. SubmitSecureInquiry reports its outcome only through the two
 * callbacks, never by return value or thrown exception. GetStates hands back one static list that
 * is built once per process and shared by every instance.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces;
using Dradanor.Mobile.App.Core.Models.SecureInquiry;
namespace Dradanor.Mobile.App.Core.Services.SecureInquiry;

/// <summary>
/// Holds no per-request state; each submission derives its target from
/// AppConfig.BusinessServiceUriBase and SecureInquiryModel.GetUri.
/// </summary>
public  class SecureInquiryService : BaseService, ISecureInquiryService
{
    public SecureInquiryService(IHttpClientService httpClientService)
    : base(httpClientService)
    {
    }

    /// <summary>
    /// The returned task completes normally even when the post fails, because the exception goes to
    /// errorAction. successAction runs inside the try, so an exception it throws is also caught and
    /// passed to errorAction, and a single call can invoke both callbacks.
    /// </summary>
    public async Task SubmitSecureInquiry(SecureInquiryRequestModel requestModel, Action<SecureInquiryModel> successAction, Action<Exception> errorAction)
    {
        // Plain concatenation, so the separator between base and relative path must come from one
        // of the two strings.
        string uri = AppConfig.BusinessServiceUriBase + SecureInquiryModel.GetUri;
        try
        {
            successAction(await _httpClientService.PostAsync<SecureInquiryModel>(uri, requestModel));
        }
        catch (Exception e)
        {
            errorAction(e);
        }
    }
    /// <summary>
    /// Holds 61 entries: the 50 states, DC, seven other jurisdictions (AS, FM, GU, MH, MP, PR, VI)
    /// and the armed-forces codes AA, AE and AP. Callers receive them in the order written here,
    /// and no lookup by code is provided in this class.
    /// </summary>
    private static readonly List<StateModel> _stateModels = new()
    {
        new StateModel { StateCode = "AA", StateName = "Armed Forces the Americas" },
        new StateModel { StateCode = "AE", StateName = "Armed Forces Europe" },
        new StateModel { StateCode = "AK", StateName = "Alaska" },
        new StateModel { StateCode = "AP", StateName = "Armed Forces Pacific" },
        new StateModel { StateCode = "AL", StateName = "Alabama" },
        new StateModel { StateCode = "AR", StateName = "Arkansas" },
        new StateModel { StateCode = "AS", StateName = "American Samoa" },
        new StateModel { StateCode = "AZ", StateName = "Arizona" },
        new StateModel { StateCode = "CA", StateName = "California" },
        new StateModel { StateCode = "CO", StateName = "Colorado" },
        new StateModel { StateCode = "CT", StateName = "Connecticut" },
        new StateModel { StateCode = "DC", StateName = "District of Columbia" },
        new StateModel { StateCode = "DE", StateName = "Delaware" },
        new StateModel { StateCode = "FL", StateName = "Florida" },
        new StateModel { StateCode = "FM", StateName = "Federated States of Micronesia" },
        new StateModel { StateCode = "GA", StateName = "Georgia" },
        new StateModel { StateCode = "GU", StateName = "Guam" },
        new StateModel { StateCode = "HI", StateName = "Hawaii" },
        new StateModel { StateCode = "IA", StateName = "Iowa" },
        new StateModel { StateCode = "ID", StateName = "Idaho" },
        new StateModel { StateCode = "IL", StateName = "Illinois" },
        new StateModel { StateCode = "IN", StateName = "Indiana" },
        new StateModel { StateCode = "KS", StateName = "Kansas" },
        new StateModel { StateCode = "KY", StateName = "Kentucky" },
        new StateModel { StateCode = "LA", StateName = "Louisiana" },
        new StateModel { StateCode = "MA", StateName = "Massachusetts" },
        new StateModel { StateCode = "MD", StateName = "Maryland" },
        new StateModel { StateCode = "ME", StateName = "Maine" },
        new StateModel { StateCode = "MH", StateName = "Marshall Islands" },
        new StateModel { StateCode = "MI", StateName = "Michigan" },
        new StateModel { StateCode = "MN", StateName = "Minnesota" },
        new StateModel { StateCode = "MO", StateName = "Missouri" },
        new StateModel { StateCode = "MP", StateName = "Northern Mariana Islands" },
        new StateModel { StateCode = "MS", StateName = "Mississippi" },
        new StateModel { StateCode = "MT", StateName = "Montana" },
        new StateModel { StateCode = "NC", StateName = "North Carolina" },
        new StateModel { StateCode = "ND", StateName = "North Dakota" },
        new StateModel { StateCode = "NE", StateName = "Nebraska" },
        new StateModel { StateCode = "NH", StateName = "New Hampshire" },
        new StateModel { StateCode = "NJ", StateName = "New Jersey" },
        new StateModel { StateCode = "NM", StateName = "New Mexico" },
        new StateModel { StateCode = "NV", StateName = "Nevada" },
        new StateModel { StateCode = "NY", StateName = "New York" },
        new StateModel { StateCode = "OH", StateName = "Ohio" },
        new StateModel { StateCode = "OK", StateName = "Oklahoma" },
        new StateModel { StateCode = "OR", StateName = "Oregon" },
        new StateModel { StateCode = "PA", StateName = "Pennsylvania"},
        new StateModel { StateCode = "PR", StateName = "Puerto Rico" },
        new StateModel { StateCode = "RI", StateName = "Rhode Island" },
        new StateModel { StateCode = "SC", StateName = "South Carolina" },
        new StateModel { StateCode = "SD", StateName = "South Dakota" },
        new StateModel { StateCode = "TN", StateName = "Tennessee" },
        new StateModel { StateCode = "TX", StateName = "Texas" },
        new StateModel { StateCode = "UT", StateName = "Utah" },
        new StateModel { StateCode = "VA", StateName = "Virginia" },
        new StateModel { StateCode = "VI", StateName = "Virgin Islands, U.S." },
        new StateModel { StateCode = "VT", StateName = "Vermont" },
        new StateModel { StateCode = "WA", StateName = "Washington" },
        new StateModel { StateCode = "WI", StateName = "Wisconsin"},
        new StateModel { StateCode = "WV", StateName = "West Virginia" },
        new StateModel { StateCode = "WY", StateName = "Wyoming" }
    };

    /// <summary>
    /// Returns the shared static list itself, so a caller that adds, removes or sorts entries
    /// changes what every later caller and every other instance sees.
    /// </summary>
    public List<StateModel> GetStates()
    {
        return _stateModels;
    }
}
