// Stand-in for the mobile ads SDK, not the SDK itself: an interstitial that loads after a set time
// on a later frame, fails offline or without an ad unit id, and prints what it does.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class InterstitialAd
	{
		/// <summary>How long a load takes, in seconds: a setting of the host.</summary>
		public static float loadSeconds = 1f;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		string adUnitId;
		bool loaded, destroyed;

		public InterstitialAd (string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd (AdRequest request)
		{
			Engine.Later (null, loadSeconds, true, () => {
				if (destroyed) {
					return;
				}
				string error = Application.internetReachability == NetworkReachability.NotReachable ? "offline" : string.IsNullOrEmpty (adUnitId) ? "no ad unit id" : null;
				if (error != null) {
					Debug.Log ("Ad failed to load (" + error + "): " + adUnitId);
					Raise (OnAdFailedToLoad, new AdFailedToLoadEventArgs { Message = error });
				} else {
					loaded = true;
					Debug.Log ("Ad loaded: " + adUnitId);
					Raise (OnAdLoaded, EventArgs.Empty);
				}
			});
		}

		public bool IsLoaded ()
		{
			return loaded;
		}

		/// <summary>Shows the loaded ad; the player closes it at once.</summary>
		public void Show ()
		{
			if (!loaded) {
				return;
			}
			loaded = false;
			Debug.Log ("Ad shown: " + adUnitId);
			Raise (OnAdOpening, EventArgs.Empty);
			Raise (OnAdClosed, EventArgs.Empty);
		}

		public void Destroy ()
		{
			destroyed = true;
			loaded = false;
		}

		void Raise<T> (EventHandler<T> handler, T args) where T : EventArgs
		{
			if (handler != null) {
				handler (this, args);
			}
		}
	}
}
