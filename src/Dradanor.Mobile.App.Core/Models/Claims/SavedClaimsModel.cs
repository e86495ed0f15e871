/*
 * Keeps the saved claim entries for the signed-in user. The file name is built per user from the
 * session username, and the class also holds the names used for storage and the save prompt.
 */
using System.Collections.ObjectModel;
using System.Text.Json.Serialization;
using Dradanor.Mobile.App.Core.ApplicationObjects;
using MvvmCross;

namespace Dradanor.Mobile.App.Core.Models.Claims;

public class SavedClaimsModel : BaseModel
{
    [JsonIgnore]
    public static string BaseFileName = "SavedClaims";
    
    [JsonIgnore]
    public static string PreferenceName = "PromptSaveClaims";
    
    [JsonIgnore]
    public static string FileName
    {
        get
        {
            var app = Mvx.IoCProvider.Resolve<AppSession>();

            // With no username, the result is null; otherwise user "user1" gives
            // "user1SavedClaims".
            if (string.IsNullOrEmpty(app.Username))
            {
                return null;
            }

            return $"{app.Username}{BaseFileName}";
        }
    }
    
    public ObservableCollection<SavedClaimModel> SavedClaims { get; set; }

    [JsonIgnore]
    public string SavedClaimsCountText => $"{SavedClaims?.Count ?? 0} Saved Claim{(SavedClaims?.Count == 1 ? string.Empty : "s")}";

    public override bool IsValid()
    {
        // An empty list counts as invalid.
        return SavedClaims != null && SavedClaims.Count > 0;
    }
}
