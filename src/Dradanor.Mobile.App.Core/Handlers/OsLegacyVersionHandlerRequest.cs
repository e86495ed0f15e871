/*
 * Base request holding a legacy-OS flag that starts as false.
 */
namespace Dradanor.Mobile.App.Core.Handlers;

public class OsLegacyVersionHandlerRequest
{
    public bool IsOsLegacyVersion { get; set; } = false;
}
