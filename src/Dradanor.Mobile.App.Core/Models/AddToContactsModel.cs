/*
 * Declares an empty model class with no properties or behavior.
 */
namespace Dradanor.Mobile.App.Core.Models
{
    public class AddToContactsModel
    {
    }
}
