namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IBusinessService
    {
        string PasswordLength(string password);
        bool ValidateDomainIsDradanor(object validationObject);
    }
}
