// Stand-in for the ad service: opening the offline banner's ad only records which ad was opened.
// No network, no ads shown.
namespace Renrebex.Ad {
    public class AdManager {
        /// <summary>The id of the offline banner ad opened last, null while none was.</summary>
        public string OpenedAdId { get; private set; }

        public virtual void OnOfflineBannerAdPress(string adId) {
            OpenedAdId = adId;
        }
    }
}
