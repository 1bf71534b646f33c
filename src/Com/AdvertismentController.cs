using System;
using System.Collections;
using Assets.Scripts.Com.Game;
using Assets.Scripts.Com.Services.InApp;
using UnityEngine;

namespace Assets.Scripts.Com
{
    /// <summary>
    /// Full-screen ads between loads. The ad network is an outside service that is not rebuilt:
    /// in its place ShowFullScreenAd shows nothing and reports the ad hidden on the next frame.
    /// </summary>
    public class AdvertismentController : SingletonMonoBehaviour<AdvertismentController>
    {
        public static event Action OnFullScreenAdHidden;

        /// <summary>
        /// Every second load from the game, unless ads were removed. Read once per load: the
        /// counter behind it resets on a true read.
        /// </summary>
        public bool IsShowAdOnLoad
        {
            get { return GameController.IsAdOnLoad && !IsAdsRemoved; }
        }

        private bool IsAdsRemoved
        {
            get { return (InAppController.InAppDic.GetDataByKey(InAppProduct.RemoveAds) as NonConcumableProductData).IsPurchased.Value; }
        }

        /// <summary>
        /// Returns true when an ad is shown; OnFullScreenAdHidden follows once it is closed.
        /// </summary>
        public bool ShowFullScreenAd()
        {
            DebugMessage("Show full screen ad");
            StartCoroutine(HideAd());
            return true;
        }

        private IEnumerator HideAd()
        {
            yield return null;
            DebugMessage("Full screen ad hidden");
            if (OnFullScreenAdHidden != null)
                OnFullScreenAdHidden();
        }

        public static void DebugMessage(string message)
        {
            Debug.Log("Ads: " + message);
        }
    }
}
