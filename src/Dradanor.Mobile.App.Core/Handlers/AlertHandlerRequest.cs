/*
 * Alert request: an untyped Context plus the inherited legacy-OS flag.
 */
namespace Dradanor.Mobile.App.Core.Handlers;

public class AlertHandlerRequest : OsLegacyVersionHandlerRequest 
{
    public object Context { get; set; } 
}
