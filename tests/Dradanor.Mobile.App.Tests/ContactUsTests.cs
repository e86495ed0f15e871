/*
 * Opens Contact Us from the menu and checks that phone buttons hand tel: links to the launcher. It
 * also checks that the member, sales and local office lists open each office's address and phones.
 * The last test runs on its own server, whose office data it changes before launching, to check
 * which phone is shown when two phones share a title.
 */
using AndroidHost;
using Dradanor.Server;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class ContactUsTests
    {
        [Fact]
        public void ContactUsDialsCustomerServiceAndOpensMemberInquiryAndSalesOffices()
        {
            AppHost.Launch();
            Device.ChooseMenuItem("Contact Us");

            Device.Tap("btnHP_CallUs");
            // The tel: link holds only digits.
            Assert.Contains("launcher: tel:5550100100", Device.Screen());

            Device.Pick("contactus_member_offices", 0);
            var office = Device.Screen();
            Assert.StartsWith("activity: ContactUsOfficeDetailView", office);
            Assert.Contains("\"Example Health Plan\\n5525 Reitz Ave\\nBaton Rouge, LA 70809\"", office);
            Assert.Contains("Button #office_phone \"TTY: 711\"", office);
            // Index 1 is the second office_phone button, which is the TTY line.
            Device.Tap("office_phone", 1);
            Assert.Contains("launcher: tel:711", Device.Screen());

            Device.Back();
            Device.Pick("contactus_sales_offices", 1);
            Assert.Contains("Button #office_phone \"Phone: (555) 010-0130\"", Device.Screen());
        }

        [Fact]
        public void LocalOfficeListOpensTheChosenOfficeWithItsPhone()
        {
            AppHost.Launch();
            Device.ChooseMenuItem("Contact Us");

            // The local offices list is expected to include Lafayette, picked below as row 1.
            Device.Tap("contactus_local_offices");
            Assert.Contains("\"Lafayette Office\"", Device.Screen());
            Device.Pick("office_list", 1);
            Device.Tap("office_phone");

            var detail = Device.Screen();
            Assert.Contains("TextView #office_title \"Lafayette Office\"", detail);
            Assert.Contains("\"Lafayette Office\\n3421 N University Ave\\nLafayette, LA 70507\"", detail);
            Assert.Contains("launcher: tel:3375550300", detail);
        }

        [Fact]
        public async Task OfficeWhosePhonesShareATitleOpensWithTheFirst()
        {
            // An own server is used, so the changed office data does not reach the shared server
            // that other tests use.
            await AppHost.OnOwnServer(data =>
            {
                // A second TTY phone is added to the first office that has one; the detail screen
                // still shows the first, 711.
                data.Offices.First(o => o.Phones.Any(p => p.Title == "TTY")).Phones.Add(new PhoneData { Title = "TTY", Number = "712" });
                // The app is launched inside the steps, after DRADANOR_SERVER points at this
                // server.
                AppHost.Launch();
                Device.ChooseMenuItem("Contact Us");
                Device.Pick("contactus_member_offices", 0);
                Assert.Contains("Button #office_phone \"TTY: 711\"", Device.Screen());
            });
        }
    }
}
