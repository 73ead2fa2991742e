// Stand-in for Unity Ads' UnityEngine.Advertisements.Advertisement: an ad is always ready, and showing it
// prints the placement and reports NextResult (watched to the end unless a test sets another).
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        /// <summary>What Show reports to resultCallback; Finished unless a test sets another.</summary>
        public static ShowResult NextResult { get; set; } = ShowResult.Finished;

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Advertisement.Show " + placementId + ": " + NextResult);
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(NextResult);
            }
        }
    }
}
