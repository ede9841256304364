/*
 * Keeps one persistent ad helper. Banners and interstitials go through MoPub using the ids in
 * GameConstants.constants, and a bought combo (ComboPurchased) keeps them hidden.
 */
using UnityEngine;

// Ads: the MoPub banners and interstitial, and whether a Supersonic rewarded video is ready.
public class AdsCustom : MonoBehaviour {

	public static AdsCustom ads;
	public bool mopubBannerCreated;
	public bool interstitialLoaded;
	public bool videoLoaded;

	void Awake () {
		if (ads == null) {
			DontDestroyOnLoad (gameObject);
			ads = this;
			// Only the surviving instance subscribes, so a copy does not add the loaded handler a
			// second time.
			MoPubManager.onInterstitialLoadedEvent += adUnitId => interstitialLoaded = true;
		} else if (ads != this) {
			Destroy (gameObject);
		}
	}

	public void createbanner () {
		MoPub.createBanner (GameConstants.constants.BannerID, MoPubAdPosition.BottomCenter);
		mopubBannerCreated = true;
	}

	// the banner that the settings document switches (banner_on)
	public void ShowBanner2 () {
		// The banner shows only after createbanner has run and while bannerOn is set without a
		// combo purchase; otherwise the same call hides it.
		MoPub.showBanner (GameConstants.constants.BannerID, mopubBannerCreated && !GameConstants.ComboPurchased && GameConstants.bannerOn);
	}

	public void HideAllBanners () {
		MoPub.showBanner (GameConstants.constants.BannerID, false);
		MoPub.showBanner (GameConstants.constants.ExitBannerID, false);
	}

	public void showIadbanner () {
		MoPub.showBanner (GameConstants.constants.ExitBannerID, !GameConstants.ComboPurchased);
	}

	public void hideIadBanner () {
		MoPub.showBanner (GameConstants.constants.ExitBannerID, false);
	}

	public void RequestInterstitialAD () {
		MoPub.requestInterstitialAd (GameConstants.constants.InterstitialID);
	}

	public void ShowInterstitialAD () {
		if (interstitialLoaded && !GameConstants.ComboPurchased) {
			MoPub.showInterstitialAd (GameConstants.constants.InterstitialID);
			// Clearing the flag means one load gives one showing; RequestInterstitialAD must load
			// another.
			interstitialLoaded = false;
		}
	}
}
