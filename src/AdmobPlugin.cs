/*
 * At start, picks the Android ad unit id on Android and the iOS id on every other platform, then
 * loads a smart banner at the bottom of the screen.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobPlugin : MonoBehaviour {

	public string androidID = string.Empty;
	public string iosID = string.Empty;

    void Start() {

        string adUnitId = Application.platform == RuntimePlatform.Android ? androidID : iosID;

	    BannerView bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }
}
