namespace Dradanor.Mobile.App.Core.Models.ServiceAvailability;

/// <summary>
/// Enumerates the types of service may be unavailable.
/// </summary>
public enum ServiceType
{
	/// <summary>
	/// Benefits Service.
	/// </summary>
	Benefits,

	/// <summary>
	/// Claims Service.
	/// </summary>
	Claims,

	/// <summary>
	/// Contact Us feature.
	/// </summary>
	ContactUs,

	/// <summary>
	/// Costs and balances service.
	/// </summary>
	CostsBalances,

	/// <summary>
	/// Help feature.
	/// </summary>
	Help,

	/// <summary>
	/// Provider Search feature.
	/// </summary>
	Provider,

	/// <summary>
	/// Urgent care feature for Sapphire Digital.
	/// </summary>
	UrgentCare,

	/// <summary>
	/// Log In
	/// </summary>
	LogIn,

	/// <summary>
	/// Symptom checker
	/// </summary>
	SymptomChecker,

	/// <summary>
	/// Unknown service. Cannot be used as a <seealso cref="ServiceType"/>.
	/// </summary>
	Unknown,

	/// <summary>
	/// Id card
	/// </summary>
	IdCard,

	/// <summary>
	/// Forms
	/// </summary>
	Forms,
	/// <summary>
	/// Values come from position: Benefits is 0, Forms is 11, and these two are 12 and 13.
	/// Inserting a member earlier shifts every later value.
	/// </summary>
	ProtectedBenefitsSearch,
	ProtectedBenefitsSummary
}
