/*
 * Declares two helpers: one cuts a password to a length limit and one checks an untyped object
 * against a domain rule.
 */
namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IBusinessService
    {
        string LimitPasswordLength(string password);
        bool ValidateDomainIsDradanor(object validationObject);
    }
}
