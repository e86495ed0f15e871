/*
 * Lists the office kinds used by the contact-us models.
 */
namespace Dradanor.Mobile.App.Core.Models.ContactUs
{
    public enum OfficeType
    {
        LocalOffice,
        SalesOffice,
        MemberInquiryOffice,
        LifeInsuranceOffice
    }
}
