using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Kept alive across scene loads as a single instance; a duplicate created when a scene reloads
/// destroys itself in Awake.
/// </summary>
public class Ads : MonoBehaviour {
	public static Ads instance = null;
    private bool testMode = false;
	string androidAdmobId = "ADMOB_INTERSTITIAL_UNIT_ID";

	string iosAdmobId = string.Empty;

	string admobAdsId = "";

	InterstitialAd interstitial;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        { Destroy(gameObject); }
    }
    // Use this for initialization
    void Start () {
		admobAdsId = androidAdmobId;
	}

	#region Admob
	public void RequestInterstitial(){
		// Each call builds a new interstitial, destroying the previous one, and loading runs
		// asynchronously.
		if (interstitial != null) {
			interstitial.Destroy ();
		}
		interstitial = new InterstitialAd (admobAdsId);
		AdRequest request = new AdRequest.Builder ().Build ();

		interstitial.LoadAd (request);
	}
	public void ShowInterstitial(){
		// Throws if RequestInterstitial was never called, since interstitial is still null.
		if(interstitial.IsLoaded()){
			interstitial.Show ();
		}
	}
	void reloadAdmob(){
	}
	#endregion
}
