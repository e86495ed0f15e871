namespace Dradanor.Mobile.App.Core.Models.Enums
{
    /// <summary>
    /// The type of provider 'facility' or 'provider'
    /// </summary>
    public enum ProviderType
    {
        /// <summary>
        /// Provider is the zero value, so an unset field reads as Provider.
        /// </summary>
        Provider,
        Facility,
        Hospital
    }
}
