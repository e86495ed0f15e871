/*
 * Describes a provider network by name, short name, category and list of prefixes.
 */
using System.Text.Json.Serialization;
using Dradanor.Mobile.App.Core.ApplicationObjects.Enums;

namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class ProviderNetworkModel : BaseModel
    {
        public const string FileName = "CurrentPlan";

        public string Name { get; set; }

        public string ShortName { get; set; }

        public ProviderNetworkCategory Category { get; set; }

        public List<string> Prefix { get; set; }

        /// <summary>
        /// Gives callers a non-null sequence even when Prefix is null. It is excluded from JSON so
        /// that it is not written alongside Prefix.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<string> PrefixList => Prefix ?? Enumerable.Empty<string>();

        /// <summary>
        /// Only Name is checked: any non-blank name is valid, whatever the other fields hold.
        /// </summary>
        public override bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(Name);
        }
    }
}
