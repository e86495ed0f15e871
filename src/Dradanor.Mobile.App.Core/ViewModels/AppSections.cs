/*
 * Enumerates the app's navigable sections, with Unknown as the default value.
 */
namespace Dradanor.Mobile.App.Core.ViewModels
{
    public class AppSections
    {
        public enum Section { Unknown, Home, FindDoctor, Claims, Benefits, Costs, UrgentCare, User, Login, Logout, Settings, ContactUs, Help, Faq, Forms}
    }
}
