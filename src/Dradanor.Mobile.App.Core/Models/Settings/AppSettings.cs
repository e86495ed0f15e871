/*
 * Holds app settings saved under FileName. IdleTimeOut defaults to Ten.
 */
namespace Dradanor.Mobile.App.Core.Models.Settings;

public class AppSettings : BaseModel
{
    public const string FileName = "AppSettings";

    public IdleTimeOut IdleTimeOut { get; set; } = IdleTimeOut.Ten;

    /// <summary>
    /// Valid only when IdleTimeOut is a defined member of its enum, so an integer outside the enum
    /// fails.
    /// </summary>
    public override bool IsValid()
    {
        return Enum.IsDefined(IdleTimeOut);
    }
}
