/*
 * Concrete header list that uses the base behavior unchanged.
 */
namespace Dradanor.Mobile.App.Core.ApplicationObjects
{
    public class HttpHeaderValueList : BaseHttpHeaderValueList
    {
    }
}
