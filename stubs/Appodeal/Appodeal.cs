// Stand-in for the Appodeal ad network's Unity API: no ads are fetched or shown here. Asked-for ad
// types count as loaded once initialised, and showing one plays its callbacks at once; before
// initialize nothing is loaded and show returns false.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api {

	public class Appodeal {
		// The reward that the network's settings give for one rewarded video.
		const int REWARD_AMOUNT = 100;
		const string REWARD_NAME = "Dollars";

		public const int INTERSTITIAL = 1;
		public const int REWARDED_VIDEO = 2;

		static IInterstitialAdListener interstitialListener;
		static IRewardedVideoAdListener rewardedVideoListener;
		static int loaded;

		public static void setInterstitialCallbacks(IInterstitialAdListener listener) {
			interstitialListener = listener;
		}

		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) {
			rewardedVideoListener = listener;
		}

		public static void initialize(string appKey, int adTypes) {
			load(adTypes);
		}

		/// <summary>
		/// Plays a loaded ad of the asked-for type and loads the next; false before initialize or
		/// while none is loaded.
		/// </summary>
		public static bool show(int adTypes) {
			int type = loaded & adTypes & INTERSTITIAL;
			if (type == 0) {
				type = loaded & adTypes & REWARDED_VIDEO;
			}
			if (type == 0) {
				return false;
			}
			loaded &= ~type;
			if (type == INTERSTITIAL) {
				interstitialListener?.onInterstitialShown();
				interstitialListener?.onInterstitialClosed();
			} else {
				rewardedVideoListener?.onRewardedVideoShown();
				rewardedVideoListener?.onRewardedVideoFinished(REWARD_AMOUNT, REWARD_NAME);
				rewardedVideoListener?.onRewardedVideoClosed();
			}
			load(type);
			return true;
		}

		static void load(int adTypes) {
			loaded |= adTypes;
			if ((adTypes & INTERSTITIAL) != 0) {
				interstitialListener?.onInterstitialLoaded();
			}
			if ((adTypes & REWARDED_VIDEO) != 0) {
				rewardedVideoListener?.onRewardedVideoLoaded();
			}
		}
	}
}
