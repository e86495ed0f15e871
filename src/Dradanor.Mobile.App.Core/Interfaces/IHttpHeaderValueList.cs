/*
 * Adds headers to outgoing requests, with one overload for HttpWebRequest and one for
 * HttpRequestMessage.
 */
using System.Net;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IHttpHeaderValueList
    {
        void AddHeaders(HttpWebRequest request);
        void AddHeaders(HttpRequestMessage request);
    }
}
