/*
 * Sets up the ad SDK and starts loading one interstitial ad when the component starts, then shows
 * that ad on request once loading has finished.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Reklamlar : MonoBehaviour
{
    private InterstitialAd interstitial;
    private void Start()
    {
        string appid = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(appid);
        string adunitid = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
        interstitial = new InterstitialAd(adunitid);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
    /// <summary>
    /// Expects Start to have run first, because the interstitial is created there.
    /// </summary>
    public void ReklamGoster()
    {
        // Skips the call if the ad has not finished loading.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
