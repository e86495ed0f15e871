/*
 * Lets any request model hand its values to a service as a ParameterList.
 */
using Dradanor.Mobile.App.Core.ApplicationObjects;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    public interface IBaseRequest
    {
        ParameterList Parameters();
    }
}
