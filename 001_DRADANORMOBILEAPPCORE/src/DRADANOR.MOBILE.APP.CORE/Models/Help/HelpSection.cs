namespace Dradanor.Mobile.App.Core.Models.Help
{
    public class HelpSection
    {
        public string Id { get; set; }

        public List<HelpSubsection> SubsectionList { get; set; } = new List<HelpSubsection>();
    }
}
