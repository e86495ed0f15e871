// Stand-in for Android.Provider.ContactsContract (the extras of an insert-contact intent).
namespace Android.Provider
{
    public class ContactsContract
    {
        public class Intents
        {
            public class Insert
            {
                public const string Name = "name";
                public const string Phone = "phone";
                public const string PhoneType = "phone_type";
                public const string SecondaryPhone = "secondary_phone";
                public const string SecondaryPhoneType = "secondary_phone_type";
                public const string TertiaryPhone = "tertiary_phone";
                public const string TertiaryPhoneType = "tertiary_phone_type";
                public const string PostalAddress = "postal";
                public const string PostalType = "postal_type";
                public const string Email = "email";
                public const string EmailType = "email_type";
            }
        }
    }
}
