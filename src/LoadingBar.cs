/*
 * Fills a loading bar from empty over time, shows one interstitial ad once it passes 80%, and
 * calls DisableLoadingPanel on this object when full.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour {
	public Image loadingbar ;
	public float speed ;
	bool OnlyOnce = true;
	// Use this for initialization
	void Awake () {
		this.loadingbar.fillAmount = 0;
	}
	void Start(){
		AdmobAd.Instance ().LoadInterstitialAd (true);
	}

	// Update is called once per frame
	void Update () {
		// Fill rises by speed per second, so a speed of 0.5 fills the bar in two seconds.
		this.loadingbar.fillAmount += speed * Time.deltaTime;
		// OnlyOnce stops the ad from showing again on later frames.
		if (this.loadingbar.fillAmount >=.8 && (OnlyOnce==true)) {
			AdmobAd.Instance().ShowInterstitialAd();
			AdmobAd.Instance().LoadInterstitialAd(true);
			OnlyOnce = false;
		}
		 if(this.loadingbar.fillAmount >=1)
		{
			GetComponent<DisableLoadingPanel> ().DisableLoadingPanelFunc ();
		}
	}
}
