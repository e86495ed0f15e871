/*
 * Holds one help subsection's id, from which HelpSection derives the heading, and its text.
 */
namespace Dradanor.Mobile.App.Core.Models.Help
{
    public class HelpSubsection
    {
        public string Id { get; set; }

        public string Text { get; set; }
    }
}
