/*
 * Turns an HTTP response into a typed result. The body is read as text and parsed as JSON only on
 * a success status. A missing body or a failure status is logged and yields default(T).
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using Dradanor.Mobile.App.Core.Interfaces.Factories;

namespace Dradanor.Mobile.App.Core.Factories
{
    public class HttpResponseFactory : IHttpResponseFactory
    {
        public async Task<T> HandleResponse<T>(HttpResponseMessage response)
        {
            T retValue = default(T);
            var content = response.Content;

            if ( content != null)
            {
                var responseText = await content.ReadAsStringAsync();

                if (response.IsSuccessStatusCode)
                {
                    // Uses default System.Text.Json options, so property names match
                    // case-sensitively, and malformed JSON throws JsonException to the caller.
                    retValue = JsonSerializer.Deserialize<T>(responseText);
                }
                else
                {
                    ("The request failed ErrorCode: " + response.ReasonPhrase + ".").LogInfo();
                }
            }
            else
            {
                "Missing content.".LogInfo();
            }

            return retValue;
        }
    }
}
