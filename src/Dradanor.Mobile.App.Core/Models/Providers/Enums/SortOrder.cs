/*
 * Here Desc is 0 and Asc is 1, so an unset value means descending.
 */
namespace Dradanor.Mobile.App.Core.Models.Providers.Enums
{
    public enum SortOrder
    {
        Desc,
        Asc
    }
}
