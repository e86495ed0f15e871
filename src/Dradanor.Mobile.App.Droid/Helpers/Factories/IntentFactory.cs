/*
 * Builds Android intents for sending email, sharing text and adding a contact to the device
 * address book. Each method returns its intent without starting it, so the caller decides when to
 * launch it.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Provider;

namespace Dradanor.Mobile.App.Droid.Helpers.Factories
{
    public static class IntentFactory
    {
        public static Intent CreateEmailIntent(string emailAddress)
        {
            var email = new Intent(Intent.ActionSend);
            email.SetType("text/plain");
            email.PutExtra(Intent.ExtraEmail, new string[] { emailAddress });

            // Wrapping the intent in a chooser makes the system show an app picker with this
            // title.
            return Intent.CreateChooser(email, "Send Email...");
        }

        public static Intent CreateShareIntent(string subject, string extraText = null)
        {
            var intent = new Intent(Intent.ActionSend);
            intent.SetType("text/plain");
            intent.PutExtra(Intent.ExtraSubject, subject);

            // The text extra is added only when one is supplied. The share intent is returned as
            // is, with no chooser.
            if (extraText != null)
            {
                intent.PutExtra(Intent.ExtraText, extraText);
            }

            return intent;
        }

        public static Intent ContactIntent(string name, Dictionary<string, string> phonenNumberDictionary, string physicalAddress, string email)
        {
            var intent = new Intent(Intent.ActionInsert);
            intent.SetType("vnd.android.cursor.dir/contact");
            intent.PutExtra(ContactsContract.Intents.Insert.Name, name);

            var counter = 1;
            // At most three numbers are written, in the dictionary's enumeration order, to the
            // primary, secondary and tertiary phone slots; any entries after the third are
            // ignored.
            foreach (var pair in phonenNumberDictionary)
            {
                if (counter > 3)
                    break;

                intent.PutExtra(PhoneNameForIndex(counter), pair.Value);
                // Only a key equal to "Fax" (a case-sensitive match) keeps that label; every other
                // key is stored as Work. For the entries {"Main": A, "Fax": B}, A becomes the Work
                // primary phone and B the Fax secondary phone.
                intent.PutExtra(PhoneTypeForIndex(counter), pair.Key.Equals("Fax") ? pair.Key : "Work");

                counter++;
            }

            // The address and email are each added only when non-empty, and both are typed as
            // Work.
            if (!string.IsNullOrEmpty(physicalAddress))
            {
                intent.PutExtra(ContactsContract.Intents.Insert.PostalAddress, physicalAddress);
                intent.PutExtra(ContactsContract.Intents.Insert.PostalType, "Work");
            }

            if (!string.IsNullOrEmpty(email))
            {
                intent.PutExtra(ContactsContract.Intents.Insert.Email, email);
                intent.PutExtra(ContactsContract.Intents.Insert.EmailType, "Work");
            }

            return intent;
        }

        /// <summary>
        /// Returns null outside 1 to 3, but the caller's loop only passes 1, 2 or 3.
        /// </summary>
        private static string PhoneNameForIndex(int index)
        {
            switch (index)
            {
                case 1: return ContactsContract.Intents.Insert.Phone;
                case 2: return ContactsContract.Intents.Insert.SecondaryPhone;
                case 3: return ContactsContract.Intents.Insert.TertiaryPhone;
            }
            return null;
        }

        private static string PhoneTypeForIndex(int index)
        {
            switch (index)
            {
                case 1: return ContactsContract.Intents.Insert.PhoneType;
                case 2: return ContactsContract.Intents.Insert.SecondaryPhoneType;
                case 3: return ContactsContract.Intents.Insert.TertiaryPhoneType;
            }
            return null;
        }
    }
}
