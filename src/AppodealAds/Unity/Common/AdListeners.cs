/*
 * Declares the callback contracts for ad events. One internal interface carries generic Fire
 * methods, and each public interface covers one ad format (banner, interstitial, skippable,
 * non-skippable and rewarded video) or the permission answers. Each has its own load, failure,
 * show, click, finish or close notices. No implementation appears among these declarations, so
 * which code raises these events is not visible here.
 */
namespace AppodealAds.Unity.Common
{
	/// <summary>
	/// Unlike the public listeners, this contract is only visible inside the assembly, and its
	/// reward and failure methods carry data (an amount, a message).
	/// </summary>
	internal interface IAdListener
	{
		void FireRewardUser(int amount);
		void FireAdLoaded();
		void FireAdFailedToLoad(string message);
		void FireAdOpened();
		void FireAdClosing();
		void FireAdClosed();
		void FireAdLeftApplication();
	}

	public interface IBannerAdListener
	{
		void onBannerLoaded();
		void onBannerFailedToLoad();
		void onBannerShown();
		void onBannerClicked();
	}

	public interface IInterstitialAdListener
	{
		void onInterstitialLoaded();
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClosed();
		void onInterstitialClicked();
	}

	public interface INonSkippableVideoAdListener
	{
		void onNonSkippableVideoLoaded();
		void onNonSkippableVideoFailedToLoad();
		void onNonSkippableVideoShown();
		void onNonSkippableVideoFinished();
		void onNonSkippableVideoClosed();
	}

	public interface IPermissionGrantedListener
	{
		/// <summary>
		/// Each permission answer arrives as a bare int result code.
		/// </summary>
		void writeExternalStorageResponse(int result);
		void accessCoarseLocationResponse(int result);
	}

	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded();
		void onRewardedVideoFailedToLoad();
		void onRewardedVideoShown();
		/// <summary>
		/// The only video callback with data: it passes the reward amount together with its name.
		/// </summary>
		void onRewardedVideoFinished(int amount, string name);
		void onRewardedVideoClosed();
	}

	public interface ISkippableVideoAdListener
	{
		void onSkippableVideoLoaded();
		void onSkippableVideoFailedToLoad();
		void onSkippableVideoShown();
		void onSkippableVideoFinished();
		void onSkippableVideoClosed();
	}
}
