using Dradanor.Mobile.App.Core.Models;
using Dradanor.Mobile.App.Core.Models.Promotions;

namespace Dradanor.Mobile.App.Core.Interfaces
{
    /// <summary>
    /// This service interface is for reading and writing to the device's local storage
    /// </summary>
    public interface ILocalDataService
    {
        /// <summary>
        /// The bool, string and password accessors have no ignoreTime parameter, unlike GetData.
        /// </summary>
        bool GetBoolData(string fileName);
        void WriteBoolData(string fileName, bool value);
        /// <summary>
        /// The password has its own pair of accessors, separate from the string file methods.
        /// </summary>
        string GetPassword();
        void SetPassword(string value);
        string GetStringData(string fileName);
        void WriteStringData(string fileName, string value);

        /// <summary>
        /// Method for getting data from device's local storage
        /// </summary>
        /// <typeparam name="T">Must extend BaseModel</typeparam>
        /// <param name="fileName">Use an enum filename from DataFileType</param>
        /// <param name="ignoreTime">Set true to bypass expiration</param>
        /// <returns>Model of data read</returns>
        T GetData<T>(string fileName, bool ignoreTime = false) where T : BaseModel;
        /// <summary>
        /// Has no BaseModel constraint, so it also serves lists. ignoreTime defaults to false, so
        /// expiry applies unless it is bypassed. For WriteData, an argument typed as a BaseModel
        /// subclass binds to WriteData&lt;T&gt; because the inferred T is an exact match. The
        /// BaseModel overload is chosen only for arguments typed as BaseModel.
        /// </summary>
        T GetCollectionData<T>(string fileName, bool ignoreTime = false);

        /// <summary>
        /// Writes model of known type to disk
        /// </summary>
        /// <param name="fileName">Use and enum filename from DataFileType</param>
        /// <param name="data">Model that extends BaseModel</param>
        /// <returns>true if save was successful</returns>
        bool WriteData(string fileName, BaseModel data);

        /// <summary>
        /// Writes model of any type to disk
        /// </summary>
        /// <param name="fileName">Use and enum filename from DataFileType</param>
        /// <param name="data">Model of any type</param>
        /// <returns>true if save was successful</returns>
        bool WriteData<T>(string fileName, T data);

        /// <summary>
        /// Serializes a cache model for retrieving in an insight widget
        /// </summary>
        string GetSerializedData(BaseModel data);

        /// <summary>
        /// Saves the promotion data to the device
        /// </summary>
        /// <param name="promotions"></param>
        /// <returns></returns>
        bool WritePromotionData(PromotionsModel promotions);

        /// <summary>
        /// Gets the promotions out of preferences
        /// </summary>
        /// <returns></returns>
        PromotionsModel GetPromotionData();

        /// <summary>
        /// Method for clearing promotions data from the device
        /// </summary>
        void ClearPromotionsData();

        /// <summary>
        /// Deletes data off of device
        /// </summary>
        /// <param name="fileName">File key under DataFileType or others if set to crate a new file</param>
        void ClearData(string fileName);

        /// <summary>
        /// Deletes all files found containing a key under DataFileType
        /// </summary>
        /// <param name="key"></param>
        void ClearDataContains(string key);
    }
}
