/*
 * Runs on the intermediate scene: on start it plays a movie interstitial when the named utility
 * object exists, and its buttons return to the title scene or open a store page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class InterScript : MonoBehaviour
{

	public AudioClip[] AudioClipSound;
	// Use this for initialization
	void Start ()
	{
		SetInterstitial ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	public void SetLoadTitle(){
		Screen.orientation = ScreenOrientation.Portrait;
		PlaySound (0,1);
		SceneManager.LoadScene ("Title");
	}

	public void SetInterstitial(){
		// If no object with this name is in the scene, nothing plays and the scene carries on.
		GameObject uobj = GameObject.Find ("AdfurikunMovieInterstitialUtility");
		if (uobj != null) {
			AdfurikunMovieInterstitialUtility LinkAdfurikunMovieInterstitialUtility = uobj.GetComponent<AdfurikunMovieInterstitialUtility> ();
			LinkAdfurikunMovieInterstitialUtility.playMovieInterstitial ();
		}
	}
	/// <summary>
	/// Needs an AudioSource on the same object; a indexes AudioClipSound.
	/// </summary>
	public void PlaySound(int a, float vol){
		AudioSource audio = this.GetComponent<AudioSource>();
		audio.PlayOneShot(AudioClipSound[ a], vol);
	}
	public void PushApButton(){
		Screen.orientation = ScreenOrientation.Portrait;
		string url = "https://play.google.com/store/apps/developer?id=NORMENIA+SOFT"; 
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			url = "";
		}
		Application.OpenURL (url);
	}
}
