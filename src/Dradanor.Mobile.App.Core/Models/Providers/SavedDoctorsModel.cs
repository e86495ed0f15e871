/*
 * Holds the user's saved providers, along with constant names for two files and a preference key.
 */
using System.Text.Json.Serialization;

namespace Dradanor.Mobile.App.Core.Models.Providers
{
    public class SavedDoctorsModel : BaseModel
    {
        public const string FileName = "SavedDoctors";

        public const string UrgentCareFileName = "SavedUrgentCareResults";

        public const string PreferenceName = "PromptSaveDoctors";

        public List<ProviderModel> SavedProviders { get; set; } = new List<ProviderModel>();

        /// <summary>
        /// Chooses singular or plural by count: 0 gives "0 Saved Doctors", 1 gives "1 Saved
        /// Doctor", and a null list counts as 0 and gives "0 Saved Doctors".
        /// </summary>
        [JsonIgnore]
        public string NumberOfRecords => $"{SavedProviders?.Count ?? 0} Saved Doctor{(SavedProviders?.Count == 1 ? string.Empty : "s")}";

        /// <summary>
        /// Valid only when at least one provider is saved.
        /// </summary>
        public override bool IsValid()
        {
            return SavedProviders != null && SavedProviders.Count > 0;
        }
    }
}
