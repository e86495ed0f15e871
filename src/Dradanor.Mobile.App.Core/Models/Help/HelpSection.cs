/*
 * Represents a help section whose heading and body text are derived from ids instead of being
 * stored.
 */
using System.Text.Json.Serialization;
using Dradanor.Mobile.App.Core.ApplicationObjects;

namespace Dradanor.Mobile.App.Core.Models.Help
{
    public class HelpSection
    {
        public string Id { get; set; }

        public List<HelpSubsection> SubsectionList { get; set; } = new List<HelpSubsection>();

        [JsonIgnore]
        public string Heading => HeadingOf(Id);

        /// <summary>
        /// Turns each subsection into its derived heading, a newline and its text, and puts a blank
        /// line between subsections.
        /// </summary>
        [JsonIgnore]
        public string Text => string.Join("\n\n", SubsectionList.Select(s => $"{HeadingOf(s.Id)}\n{s.Text}"));

        /// <summary>
        /// Keeps the part after the first underscore and passes it to CamelToRegularCase. An id
        /// with no underscore is used whole, because IndexOf returns -1 and -1 + 1 is 0. A null id
        /// gives null.
        /// </summary>
        private static string HeadingOf(string id) => id?.Substring(id.IndexOf('_') + 1).CamelToRegularCase();
    }
}
