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

	InterstitialAd interstial;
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
		if (interstial != null) {
			interstial.Destroy ();
		}
		interstial = new InterstitialAd (admobAdsId);
		AdRequest request = new AdRequest.Builder ().Build ();

		interstial.LoadAd (request);
	}
	public void ShowInterstitial(){
		// Throws if RequestInterstitial was never called, since interstial is still null.
		if(interstial.IsLoaded()){
			interstial.Show ();
		}
	}
	void reloadAdmob(){
	}
	#endregion
}
