// Stand-in for the ad service: no ad is fetched or shown, the request is only reported.
using UnityEngine;

public class ShowAdMob : MonoBehaviour
{
	public void ShowInterstitial() => Debug.Log("ad: interstitial asked for");
}
