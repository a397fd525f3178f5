/*
 * Loads a banner and an interstitial ad in Awake and exposes the static Instance so other scripts
 * can show, hide or destroy them. The banner sits at the bottom in the scene named Playing and at
 * the top in MainMenu, and no banner is requested in any other scene. Both ads are destroyed
 * together in OnDestroy.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour
{
    public static AdmobManager Instance;
    public string bannerId = "YOUR_BANNER_AD_UNIT_ID";
    public string bannerFullId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    private BannerView bannerView;
    private InterstitialAd interstitial;

    void Awake()
    {
        if(Application.loadedLevelName == "Playing")
        {
            RequestBanner(AdPosition.Bottom);
        }
        else if(Application.loadedLevelName == "MainMenu")
        {
            RequestBanner(AdPosition.Top);
        }

        RequestInterstitial();
        // Instance is set only after both load requests have been made.
        Instance = this;
    }

	// Update is called once per frame
	void Update () {
	
	}


    void RequestBanner(AdPosition position)
    {
        bannerView = new BannerView(bannerId, AdSize.Banner, position);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(bannerFullId);
        AdRequest requestFullScreen = new AdRequest.Builder().Build();
        interstitial.LoadAd(requestFullScreen);
    }

    public void HideBanner()
    {
        bannerView.Hide();
    }

    public void DestroyBanner()
    {
        bannerView.Destroy();
    }

    public void DestroyFullBanner()
    {
        interstitial.Destroy();
    }

    public void ShowBanner()
    {
        bannerView.Show();
    }

    public void ShowFullBanner()
    {
        interstitial.Show();
    }

    /// <summary>
    /// Callers can check this before calling ShowFullBanner so that only a ready interstitial is
    /// shown.
    /// </summary>
    public bool IsFullBannerLoaded()
    {
        return interstitial.IsLoaded();
    }

    void OnDestroy()
    {
        DestroyBanner();
        DestroyFullBanner();
    }
}
