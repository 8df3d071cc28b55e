// Stand-in of the ADFURIKUN interstitial video ad component: no ad network here, so it prints
// what the ad would do.
using UnityEngine;

public class AdfurikunMovieInterstitialUtility : MonoBehaviour
{
	public bool isPlaying;

	public void playMovieInterstitial()
	{
		isPlaying = true;
		Debug.Log("ad: interstitial video plays");
	}
}
