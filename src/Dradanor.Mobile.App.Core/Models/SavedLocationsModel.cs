using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using Dradanor.Mobile.App.Core.Models;
using Dradanor.Mobile.App.Core.Models.Helpers;

namespace Dradanor.Mobile.App.Core
{
    [DataContract]
    public class SavedLocationsModel : BaseModel
    {
        [DataMember] public Dictionary<string, LocationModel> SavedLocations;

        /// <summary>   Initializes a new instance of the <see cref="SavedLocationsModel"/> class. </summary>
        public SavedLocationsModel()
        {
            SavedLocations = new Dictionary<string, LocationModel>();
        }

        /// <summary>   Determines whether the specified model is valid. </summary>
        /// <returns>   true if valid, false if not. </returns>
        public override bool IsValid()
        {
            // An empty collection counts as invalid, the same as a null one.
            if (SavedLocations != null && SavedLocations.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A duplicate name is ignored, so the first model saved under a name is kept. A null name
        /// still reaches Dictionary.Add, which throws.
        /// </summary>
        public void Add(string locationName, LocationModel model)
        {
            // Without this check, Dictionary.Add would throw ArgumentException on a repeated key.
            if (SavedLocations.Count(x => x.Key == locationName) > 0)
            {
                return;
            }

            SavedLocations.Add(locationName, model);
        }
    }
}
