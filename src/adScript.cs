using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static flags follow the interstitial. loadAd sets loadingAd, receiving sets receivedAd, and
/// failure, dismissal or leaving the app clears both.
/// </summary>
public class adScript : MonoBehaviour {
	public static bool receivedAd = false;
	public static bool loadingAd = false;

	void Awake()
	{
	
	}
	void Start()
	{
		AdmobAdAgent.OnLeaveApplicationInterstitial += HandleOnLeaveApplicationInterstitial;
		AdmobAdAgent.OnReceiveAdInterstitial += HandleOnReceiveAdInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial += HandleOnDismissScreenInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial += HandleOnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnReceiveAd += HandleOnReceiveAd;
		AdmobAdAgent.OnLeaveApplication += HandleOnLeaveApplication;
	}
	/// <summary>
	/// This needs a GameManager on the same GameObject. The banner is hidden if it arrives during
	/// play.
	/// </summary>
	void HandleOnReceiveAd()
	{
		if (GetComponent<GameManager> ().GamePlayUI.activeInHierarchy) {
			Debug.Log ("Recived ad while gamePlay");
			AdmobAd.Instance ().HideBannerAd ();
		}
	}
	void HandleOnFailedToReceiveAdInterstitial(string err)
	{
		Debug.Log ("faild to load ad");
		adScript.receivedAd = false;
		adScript.loadingAd = false;
	}
	void HandleOnDismissScreenInterstitial()
	{
		Debug.Log ("dismmised ad");
		adScript.receivedAd = false;
		adScript.loadingAd = false;
	}
	void HandleOnReceiveAdInterstitial()
	{
		receivedAd = true;
		loadingAd = false;
	}
	void HandleOnLeaveApplicationInterstitial()
	{
		receivedAd = false;
		loadingAd = false;
		Debug.Log ("HandleOnLeaveApplicationInterstitial");
	}
	void HandleOnLeaveApplication()
	{
		Debug.Log ("HandleOnLeaveApplication");
	}
	/// <summary>
	/// receivedAd is not checked here, so callers decide whether an ad is ready.
	/// </summary>
	public static void showAd()
	{

		Debug.Log ("showing ad");
		AdmobAd.Instance().ShowInterstitialAd();

	}
	public static void loadAd()
	{
		Debug.Log ("loading ad ");
		adScript.receivedAd = false;
		loadingAd = true;
		AdmobAd.Instance().LoadInterstitialAd(true);

	}

}
