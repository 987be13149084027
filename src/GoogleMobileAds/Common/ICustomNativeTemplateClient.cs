using System.Collections.Generic;
namespace GoogleMobileAds.Common {
    /// <summary>
    /// Each asset key holds either text or an image, and the getter for the other kind returns
    /// null. List keys with GetAvailableAssetNames and check for null.
    /// </summary>
    public interface ICustomNativeTemplateClient {
        ///<summary>
        /// Gets the custom native template identifier string.
        ///</summary>
        string GetTemplateId();

        ///<summary>
        /// Gets the image asset for the given key. If the asset is a string, returns null.
        ///</summary>
        byte[] GetImageByteArray(string key);

        ///<summary>
        /// Gets the names of the available assets.
        ///</summary>
        List<string> GetAvailableAssetNames();

        ///<summary>
        /// Gets the text asset for the given key. If the asset is an image, returns null.
        ///</summary>
        string GetText(string key);

        ///<summary>
        /// Performs a click action on the specified asset.
        ///</summary>
        void PerformClick(string assetName);

        ///<summary>
        /// Records an impression on the Google server.
        ///</summary>
        void RecordImpression();
    }
}
