/*
 * Tests the secure inquiry form reached from Contact Us: sending, sign-in from a signed-out start,
 * mail reply with a changed address, field validation, and opening by navigation with a claim
 * type. OpenForm launches, signs in through drawer item 0, opens Contact Us and taps the secure
 * inquiry button. The thank-you text changes with the reply method: 1-2 business days by default
 * and 7-10 for mail.
 */
using AndroidHost;
using Dradanor.Mobile.App.Core.Models.SecureInquiry;
using Dradanor.Mobile.App.Core.ViewModels.SecureInquiry;
using MvvmCross;
using MvvmCross.Navigation;

namespace Dradanor.Mobile.App.Tests
{
    [Collection(AppCollection.Name)]
    public class SecureInquiryTests
    {
        [Fact]
        public void InquiryFromContactUsIsSentThankedAndClosed()
        {
            OpenForm();

            Device.Type("inquiry_question", "Is my flu shot covered?");
            Device.Tap("SendInquiryButton");

            var sent = Device.Screen();
            Assert.Contains("dialog: \"Thank You\"", sent);
            Assert.Contains("We will respond in 1-2 business days.", sent);
            Device.Tap("OK");
            Assert.StartsWith("activity: ContactUsView", Device.Screen());

            // Reopening after a send must give an empty question, so sending straight away fails
            // validation.
            Device.Tap("btnSecureInquiry");
            Device.Tap("SendInquiryButton");
            Assert.Contains("Please fix highlighted fields to submit inquiry.", Device.Screen());
        }

        [Fact]
        public void InquirySignedOutSignsInThenSends()
        {
            AppHost.Launch();
            Device.ChooseMenuItem("Contact Us");
            Device.Tap("btnSecureInquiry");
            // Opening the form while signed out signs in, so the email field is already filled
            // from the member.
            Assert.Contains("EditText #inquiry_email [jordan.doe@example.com]", Device.Screen());

            Device.Type("inquiry_question", "Is my flu shot covered?");
            Device.Tap("SendInquiryButton");
            Assert.Contains("dialog: \"Thank You\"", Device.Screen());
        }

        [Fact]
        public void MailReplyGoesToTheSavedAddress()
        {
            OpenForm();
            Device.Type("inquiry_question", "Please mail me a new ID card.");
            Device.Tap("inquiry_reply_mail");
            Device.Tap("inquiry_change_address");

            // The apartment is never typed but the saved address keeps Apt 12 and LA, so fields
            // left alone keep their stored values.
            Device.Type("inquiry_street", "12 Main St");
            Device.Type("inquiry_city", "Lafayette");
            Device.Type("inquiry_zip", "70507");
            Device.Tap("inquiry_save_address");
            Assert.Contains("TextView #inquiry_address \"12 Main St Apt 12\\nLafayette, LA 70507\"", Device.Screen());

            Device.Tap("SendInquiryButton");
            Assert.Contains("We will respond in 7-10 business days.", Device.Screen());
        }

        /// <summary>
        /// changeAddress picks which form is checked. With false, question and email are checked on
        /// send; with true, the address fields are checked on save. A single space for the city
        /// counts as empty, and the four-digit 7080 is refused as a zip.
        /// </summary>
        [Theory]
        [InlineData(false, "inquiry_question", "", "Please enter a question.")]
        [InlineData(false, "inquiry_email", "", "Please enter an email address")]
        [InlineData(false, "inquiry_email", "jordan@", "Please enter a valid email address")]
        [InlineData(true, "inquiry_street", "", "Please enter an address")]
        [InlineData(true, "inquiry_city", " ", "Please enter a city")]
        [InlineData(true, "inquiry_zip", "", "Please enter a zip code")]
        [InlineData(true, "inquiry_zip", "7080", "Please enter a valid zip code")]
        public void FormRefusesWhatItCannotSend(bool changeAddress, string field, string text, string message)
        {
            OpenForm();
            Device.Type("inquiry_question", "Is my flu shot covered?");
            if (changeAddress)
            {
                Device.Tap("inquiry_reply_mail");
                Device.Tap("inquiry_change_address");
            }

            // For the question row, this overwrites the valid question typed above with empty
            // text.
            Device.Type(field, text);
            Device.Tap(changeAddress ? "inquiry_save_address" : "SendInquiryButton");

            var screen = Device.Screen();
            Assert.Contains($"\"{message}\"", screen);
            Assert.Contains(changeAddress ? "Please fix highlighted fields to change address." : "Please fix highlighted fields to submit inquiry.", screen);
            // A refused form must show no thank-you dialog.
            Assert.DoesNotContain("Thank You", screen);
        }

        [Fact]
        public void NavigatedClaimInquiryIsTitledAndARefusedOneThanksNobody()
        {
            AppHost.Launch();
            Device.Up();
            Device.Pick("left_drawer", 0);

            // The navigation call is made through Device.Run and passes a claim-type request,
            // which bypasses Contact Us and gives the view its claim title.
            Device.Run(() => Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate<SecureInquiryViewModel, SecureInquiryRequestModel>(new SecureInquiryRequestModel { Type = QuestionType.Claim }));
            Assert.StartsWith("activity: SecureInquiryView \"Ask Us About a Claim\"", Device.Screen());
            Device.Type("inquiry_question", "Why was this claim denied?");
            Device.Tap("SendInquiryButton");

            var screen = Device.Screen();
            // Unlike the Contact Us sends, this one ends with no dialog of any kind, and the form
            // stays open.
            Assert.DoesNotContain("dialog:", screen);
            Assert.StartsWith("activity: SecureInquiryView", screen);
        }

        private static void OpenForm()
        {
            AppHost.Launch();
            Device.Up();
            Device.Pick("left_drawer", 0);
            Device.ChooseMenuItem("Contact Us");
            Device.Tap("btnSecureInquiry");
        }
    }
}
