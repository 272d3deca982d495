// Stands in for the AdMob plug-in, which needs a device and Google's ad servers: no ad is fetched; the
// banner's state and the interstitial's load, show and close are kept, printed and raised as events.
using System;

public static class AdmobAdAgent
{
	public static event Action OnReceiveAd;
	public static event Action OnReceiveAdInterstitial;
	public static event Action OnDismissScreenInterstitial;
	public static event Action<string> OnFailedToReceiveAdInterstitial;
	public static event Action OnLeaveApplicationInterstitial;
	public static event Action OnLeaveApplication;

	/// <summary>Handlers on objects of a scene that has gone are skipped.</summary>
	static void Raise(Action handlers)
	{
		foreach (Action h in handlers?.GetInvocationList() ?? new Delegate[0])
			if (!(h.Target is UnityEngine.Object o) || o)
				h();
	}

	internal static void ReceiveAd() => Raise(OnReceiveAd);
	internal static void ReceiveAdInterstitial() => Raise(OnReceiveAdInterstitial);
	internal static void DismissScreenInterstitial() => Raise(OnDismissScreenInterstitial);
}

public class AdmobAd
{
	public enum AdLayout { Top_Centered, Bottom_Centered }

	static readonly AdmobAd instance = new AdmobAd();
	AdLayout layout;
	bool interstitialLoaded;

	public static AdmobAd Instance() => instance;

	public void RepositionBannerAd(AdLayout layout)
	{
		this.layout = layout;
		Console.WriteLine("banner: at " + layout);
	}

	public void ShowBannerAd()
	{
		Console.WriteLine("banner: shown at " + layout);
		AdmobAdAgent.ReceiveAd();
	}

	public void HideBannerAd() => Console.WriteLine("banner: hidden");

	public void LoadInterstitialAd(bool show)
	{
		interstitialLoaded = true;
		Console.WriteLine("interstitial: loaded");
		AdmobAdAgent.ReceiveAdInterstitial();
	}

	public void ShowInterstitialAd()
	{
		if (!interstitialLoaded) {
			Console.WriteLine("interstitial: none loaded");
			return;
		}
		interstitialLoaded = false;
		Console.WriteLine("interstitial: shown, then closed");
		AdmobAdAgent.DismissScreenInterstitial();
	}
}
