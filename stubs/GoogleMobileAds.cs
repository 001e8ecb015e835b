// Stand-in for AdMob (GoogleMobileAds.Api): an interstitial loads at once, so AdFailedToLoad never
// fires; Show prints a line, then the ad is closed and AdClosed fires.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdRequest {

		public class Builder {

			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs {
	}

	public class InterstitialAd {

		bool m_isLoaded;

		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad {
			add { }
			remove { }
		}

		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId) {
		}

		public void LoadAd(AdRequest request) {
			m_isLoaded = true;
		}

		public bool IsLoaded() {
			return m_isLoaded;
		}

		public void Show() {
			if (!m_isLoaded) {
				return;
			}
			m_isLoaded = false;
			Debug.Log("Ad: interstitial shown");
			if (AdClosed != null) {
				AdClosed(this, EventArgs.Empty);
			}
		}

		public void Destroy() {
			m_isLoaded = false;
		}
	}
}
