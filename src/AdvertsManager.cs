/*
 * Runs two ad sources: Unity Ads rewarded videos that grant credits or a service-menu action, and
 * a Reign banner that is shown or hidden on request. Start initialises both, and rewarded videos
 * can only play once Unity Ads reports it is supported and initialised. The credit balance is kept
 * in PlayerPrefs under "Credits" and shared through a static property.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertsManager : MonoBehaviour {
	
	/// <summary>
	/// Set to the first instance that wakes; later copies destroy their own object.
	/// </summary>
	public static AdvertsManager instance = null;
	
	public bool isShowingAd;
	
	static int _credits;
	
	static bool watchingFullscreenFromServiceMenu;
	/// <summary>
	/// Cleared at each show request and set after the first payout, so a single video cannot pay
	/// out twice.
	/// </summary>
	static bool hasReceivedAwardSinceLastRequest;
	
	private const string reignAdmobUnitIdAndroid = "YOUR_ADMOB_ANDROID_UNIT_ID";
	
	private const string reignAdmobUnitIdAppleiOS = "YOUR_ADMOB_IOS_UNIT_ID";
	
	private const string unityAdsGameId = "YOUR_UNITY_ADS_GAME_ID";
	
	private static Reign.Ad reignAdmobAd;
	
	public bool fullScreenAdvertReady {
		get {
			if(Advertisement.isSupported && Advertisement.isInitialized) {
				return Advertisement.IsReady("rewardedVideo");
			} else {
				return false;
			}
		}	
	}
	
	/// <summary>
	/// The getter rereads PlayerPrefs on every access, giving 500 when nothing is stored. The
	/// setter clamps negatives to zero (setting -30 stores 0) and saves at once.
	/// </summary>
	public static int credits {
			get {
					_credits = PlayerPrefs.GetInt("Credits", 500);
					return _credits;	
			}
			set {
					_credits = value;
					if(_credits < 0) {
							_credits = 0;
					}
					PlayerPrefs.SetInt("Credits", _credits);
					PlayerPrefs.Save();
			}	
	}
	
	void Awake() {
		if(instance == null) {
			instance = this;
		} else {
			Destroy (this.gameObject);
			return;
		}
	}
	
	void Start() {
		UnityAdsInitialise ();
		ReignAdMobInitialise();
	}
	
	void ReignAdMobInitialise() {
		Reign.AdDesc adDesc = new Reign.AdDesc();
		
		adDesc.Testing = false;
		adDesc.Visible = false;
		adDesc.EventCallback = adEvent;
		
		// For Development on the Desktop
		adDesc.Editor_AdAPI = Reign.AdAPIs.Test;					
		adDesc.Editor_AdGravity = Reign.AdGravity.BottomCenter;
		
		// For iOS Deployment
		adDesc.iOS_AdAPI = Reign.AdAPIs.AdMob;						
		adDesc.iOS_AdMob_UnitID = reignAdmobUnitIdAppleiOS;
		adDesc.iOS_AdMob_AdGravity = Reign.AdGravity.BottomCenter;
		adDesc.iOS_AdMob_AdSize = Reign.iOS_AdMob_AdSize.Banner_320x50;
		
		// For Android Deployment
		adDesc.Android_AdAPI = Reign.AdAPIs.AdMob;
		adDesc.Android_AdMob_UnitID = reignAdmobUnitIdAndroid;
		adDesc.Android_AdMob_AdGravity = Reign.AdGravity.BottomCenter;
		adDesc.Android_AdMob_AdSize = Reign.Android_AdMob_AdSize.Banner_320x50;
		
		reignAdmobAd = Reign.AdManager.CreateAd(adDesc, adCreatedCallback);
	}
	
	void UnityAdsInitialise() {
		if (Advertisement.isSupported) {
			Advertisement.Initialize(unityAdsGameId);
		} else {
			Debug.Log ("UnityAds not supported on this platform.");
		}
	}
	
	public void ShowInterstitialAdvert(bool fromServiceMenu = false) {
		if(!Advertisement.isSupported || !Advertisement.isInitialized) {
			return;	
		}
		// If no rewarded video is ready, the call does nothing and nothing is granted.
		if(Advertisement.IsReady("rewardedVideo")) {
			hasReceivedAwardSinceLastRequest = false;
			watchingFullscreenFromServiceMenu = fromServiceMenu;
			ShowOptions showOptions = new ShowOptions();
			showOptions.resultCallback = result => {
				// Only a fully finished view rewards; a skipped or failed one pays nothing.
				if(result == ShowResult.Finished && !hasReceivedAwardSinceLastRequest) {
					if(watchingFullscreenFromServiceMenu) {
						ServiceMenu.instance.PerformButtonAction(true);
					} else {
						// While the shop menu exists, the 20 credits go through its own credits
						// and lastItemIndex is reset to -1; otherwise they are added straight to
						// the stored balance.
						if(ShopMenu.instance != null) {
							ShopMenu.instance.credits += 20;
							ShopMenu.instance.lastItemIndex = -1;
						} else {
							credits += 20;
						}
					}
					hasReceivedAwardSinceLastRequest = true;
					watchingFullscreenFromServiceMenu = false;
				}	
			};
			Advertisement.Show("rewardedVideo", showOptions);	
		}
	}
	
	public void ShowAdvert() {	
		reignAdmobAd.Visible = true;
		reignAdmobAd.Refresh();
		isShowingAd = true;
	}
	
	public void HideAdvert() {
		// Skips the call unless ShowAdvert has shown the banner.
		if(isShowingAd) {
			reignAdmobAd.Visible = false;
			isShowingAd = false;
		}
	}
	
	void adCreatedCallback(bool succeeded) {
		
	}
	
	void adEvent(Reign.AdEvents adEvent, string eventMessage) {
	}
}
