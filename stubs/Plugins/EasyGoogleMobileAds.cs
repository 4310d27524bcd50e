// Stand-in for the Easy Google Mobile Ads plug-in: one interstitial, no network; it stays open until the player closes it.
using System;

public static class EasyGoogleMobileAds {

	static InterstitialManager manager = new InterstitialManager();

	public static InterstitialManager GetInterstitialManager() {
		return manager;
	}

	public class InterstitialManager {
		Interstitial interstitial = new Interstitial();
		bool ready;
		public bool testing { get; private set; }
		public string[] testDevices { get; private set; }
		public string adUnitId { get; private set; }

		public void SetTestDevices(bool testing, params string[] testDevices) {
			this.testing = testing;
			this.testDevices = testDevices;
			ready = true;
		}

		public void PrepareInterstitial(string adUnitId) {
			this.adUnitId = adUnitId;
			ready = true;
		}

		public Interstitial GetInterstitial() {
			return interstitial;
		}

		public void ShowInterstitial() {
			if (ready && !interstitial.open) {
				interstitial.open = true;
				Console.WriteLine("ad " + adUnitId + " open");
				interstitial.OnAdOpened?.Invoke();
			}
		}
	}

	public class Interstitial {
		public Action OnAdOpened, OnAdClosed;
		internal bool open;

		// The player closes the ad.
		public void Close() {
			if (open) {
				open = false;
				Console.WriteLine("ad closed");
				OnAdClosed?.Invoke();
			}
		}
	}
}
