/*
 * Lists OS kinds. Android is an alias with the same value as Droid, so the two compare equal.
 */
namespace Dradanor.Mobile.App.Core
{
    public enum OsType
    {
        Other,
        Droid,
        IPad,
        IPhone,
        Android = Droid
    }
}
