/*
 * Keeps one AdMob interstitial loading or loaded, and wraps Unity Ads video playback, behind a
 * scene-wide singleton. The flag m_IsNeedRequestInterstitial gates RequestInterstitial, so a new
 * load starts only after Start, a failed load, a close or a show. Closing reloads at once. A
 * failed load only rearms the flag, so the retry happens on the next IsInterstitialReady or
 * ShowInterstitial call.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

public class AdManager : MonoBehaviour
{
	public static AdManager Instance = null;

	InterstitialAd m_Interstitial;
	bool m_IsNeedRequestInterstitial = true;

	// Use this for initialization
	void Awake ()
	{
		// A second instance logs an error and leaves Instance pointing at the first one.
		if (AdManager.Instance != null) {
			Debug.LogError ("More than one AdManager found in the scene");
			return;
		}
		AdManager.Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);

		m_IsNeedRequestInterstitial = true;
		RequestInterstitial ();
	}

	private void RequestInterstitial ()
	{
		if (!m_IsNeedRequestInterstitial) {
			return;
		}
		// Cleared before loading so that repeated readiness checks during a load don't start extra
		// requests.
		m_IsNeedRequestInterstitial = false;

		string adId = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        
		// Handlers are detached before Destroy so the discarded ad can no longer call back into
		// this manager.
		if (m_Interstitial != null) {
			m_Interstitial.AdFailedToLoad -= InterstitialAdFailedToLoad;
			m_Interstitial.AdClosed -= InterstitialAdClosed;
			m_Interstitial.Destroy ();
			m_Interstitial = null;
		}

		m_Interstitial = new InterstitialAd (adId);
		m_Interstitial.AdFailedToLoad += InterstitialAdFailedToLoad;
		m_Interstitial.AdClosed += InterstitialAdClosed;
		AdRequest request = new AdRequest.Builder ().Build ();
		m_Interstitial.LoadAd (request);
	}

	void InterstitialAdFailedToLoad (object sender, AdFailedToLoadEventArgs e)
	{
		m_IsNeedRequestInterstitial = true;
	}

	void InterstitialAdClosed (object sender, System.EventArgs e)
	{
		m_IsNeedRequestInterstitial = true;
		RequestInterstitial ();
	}

	public void ShowInterstitial ()
	{
		if (IsInterstitialReady ()) {
			m_Interstitial.Show ();
			// Rearmed after showing, so the next check that finds no loaded ad requests a fresh
			// one.
			m_IsNeedRequestInterstitial = true;
		} else {
			if (m_IsNeedRequestInterstitial) {
				RequestInterstitial ();
			}
		}
	}

	public bool IsInterstitialReady ()
	{
		// A false result has a side effect: it calls RequestInterstitial, which does nothing
		// unless the flag is set.
		bool ret = m_Interstitial != null && m_Interstitial.IsLoaded ();
		if (!ret) {
			RequestInterstitial ();
		}
		return ret;
	}

	public bool IsVideoReady ()
	{
		return Advertisement.IsReady (null);
	}

	public void ShowAdVideo (ShowOptions options)
	{
		// When no video is ready, nothing is shown and the callbacks in options are never invoked.
		if (IsVideoReady ()) {
			Advertisement.Show (null, options);
		}
	}
}
