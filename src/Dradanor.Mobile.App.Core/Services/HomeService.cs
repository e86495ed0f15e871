/*
 * Implements the home service interface with no members of its own.
 */
using Dradanor.Mobile.App.Core.Interfaces;

namespace Dradanor.Mobile.App.Core.Services
{
    public class HomeService : IHomeService
    {
    }
}
