/*
 * Exposes the Android resource designer's Resource class under this namespace.
 */
namespace Dradanor.Mobile.App.Core {
	
	public class Resource : global::_Microsoft.Android.Resource.Designer.Resource {
	}
}
