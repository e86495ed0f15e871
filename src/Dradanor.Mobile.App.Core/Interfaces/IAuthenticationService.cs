/*
 * Declares member summary lookup, session clearing and user info tracking. Both lookup arguments
 * are optional, so a caller may pass neither, one or both.
 */
using Dradanor.Mobile.App.Core.Models.Member;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IAuthenticationService
    {
        Task<MemberSummaryModel> GetMemberSummary(string contractId = null, int? memberCode = null);
        Task ClearSession();
        void TrackUserInformation(UserInfoModel userInfoModel);
    }
}
