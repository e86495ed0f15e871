namespace Dradanor.Mobile.App.Core.ViewModels.Helpers;

/// <summary>
/// Website wrapper types
/// </summary>
public enum WrapperType
{
	/// <summary>
	/// Declared without explicit values, so ProviderSearch is 0 and UrgentCare is 1.
	/// </summary>
	ProviderSearch,
	UrgentCare
}
