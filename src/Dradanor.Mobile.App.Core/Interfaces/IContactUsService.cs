/*
 * Fetches contact information asynchronously and offers a ClearData call that takes no arguments.
 */
using Dradanor.Mobile.App.Core.Models.ContactUs;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IContactUsService
    {
        Task<ContactModel> GetContactInformation();
        void ClearData();
    }
}
