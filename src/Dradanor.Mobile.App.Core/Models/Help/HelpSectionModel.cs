/*
 * Wraps the help sections fetched from UriEndPoint. IsValid needs a non-null list with at least
 * one section.
 */
namespace Dradanor.Mobile.App.Core.Models.Help
{
    public class HelpSectionModel : BaseModel
    {
        public const string UriEndPoint = "v1/help/sections";

        public List<HelpSection> HelpModels { get; set; }

        public override bool IsValid()
        {
            return HelpModels != null && HelpModels.Count > 0;
        }
    }
}
