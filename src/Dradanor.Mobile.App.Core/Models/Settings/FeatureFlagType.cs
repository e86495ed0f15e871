namespace Dradanor.Mobile.App.Core.Models.Settings;

/// <summary>
/// Feature flag type
/// </summary>
public enum FeatureFlagType
{
	/// <summary>
	/// Whether to use sapphire provider or use latest provider workflow.
	/// </summary>
	UseSapphireProviderSearch = 0,

	/// <summary>
	/// Digital Id Card Feature (iOS)
	/// </summary>
	EnableDigitalIdCardFeatureForiOS = 1,

	/// <summary>
	/// Digital Id Card Feature (Android)
	/// </summary>
	EnableDigitalIdCardFeatureForAndroid = 2,

	/// <summary>
	/// Bypass Certificate Pinning
	/// </summary>
	BypassCertificatePinning = 3,

	/// <summary>
	/// SSO Feature (iOS)
	/// </summary>
	EnableSsoFeatureForiOS = 4,

	/// <summary>
	/// SSO Feature (Android)
	/// </summary>
	EnableSsoFeatureForAndroid = 5,

	/// <summary>
	/// Subrogation (iOS)
	/// </summary>
	EnableSubrogationForiOS = 6,

	/// <summary>
	/// Subrogation (Android)
	/// </summary>
	EnableSubrogationForAndroid = 7,
	/// <summary>
	/// The numbers are explicit, so changing one changes which flag a stored or received number
	/// means. BypassCertificatePinning (3) and EnableBypassCertificatePinning (10) are separate
	/// flags.
	/// </summary>
	FindADoctorSapphireIOS = 8,
	FindADoctorSapphireAndroid = 9,
	EnableBypassCertificatePinning = 10,
	EnableSubrogation = 11
}
