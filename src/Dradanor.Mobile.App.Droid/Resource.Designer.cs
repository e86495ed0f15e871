namespace Dradanor.Mobile.App.Droid
{
	public class Resource : _Microsoft.Android.Resource.Designer.ResourceConstant
	{
		public Resource ()
		{
		}
	}
}
