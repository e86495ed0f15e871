/*
 * Holds a single on/off flag.
 */
namespace Dradanor.Mobile.App.Core.Models.Settings;

public class FeatureFlag
{
    public bool FlagIsEnabled { get; set; }
}
