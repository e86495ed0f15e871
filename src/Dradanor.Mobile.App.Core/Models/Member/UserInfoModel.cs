/*
 * Declares an empty model class with no properties or behavior.
 */
namespace Dradanor.Mobile.App.Core.Models.Member
{
    public class UserInfoModel
    {
    }
}
