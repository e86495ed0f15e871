#pragma warning disable 1591

namespace Dradanor.Mobile.App.Shared {
	/// <summary>
	///  This shadows the Resource class to allow referencing it from main and Shared code.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Resource.Designer", "1.0.0.0")]
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
	}
}
#pragma warning restore 1591
