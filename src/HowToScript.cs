/*
 * Runs the two-page how-to screen that replaces the start menu while shown: PushHowToButton opens
 * it, PushCloseButton goes back, and the left and right buttons change pages. Each page is an
 * endless demo animation in a coroutine whose handle is kept in SetPageCoroutine, and that array's
 * length also serves as the page count for the counter and button states. Each page change stops
 * every running demo before starting the new page's, so only one animation drives the shared
 * images at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HowToScript : MonoBehaviour
{

	public TitleScript LinkTitleScript;

	public GameObject HowToRootObj;
	public GameObject StartMenuObj;
	public GameObject[] HowToObj; 

	public int Language;
	/// <summary>
	/// YubiImage entries 0 and 1 are swapped to animate a tap; YubiImageRoot1 is moved to slide the
	/// second pair across page 1.
	/// </summary>
	public GameObject YubiImageRoot;
	public GameObject[] YubiImage;
	public GameObject YubiImageRoot1;
	public GameObject[] YubiImage1;
	/// <summary>
	/// HowToText[i] receives HowToTextJ[i] or HowToTextE[i], so both string arrays need at least as
	/// many entries.
	/// </summary>
	public Text[] HowToText;
	public string[] HowToTextJ;
	public string[] HowToTextE;


	/// <summary>
	/// One coroutine slot per page; its length, 2, is the page count used by the counter, the wrap
	/// and the button states.
	/// </summary>
	private Coroutine[] SetPageCoroutine;
	public int PageNum;
	public Text PageText;
	public GameObject LeftButtonObj;
	public GameObject RightButtonObj;
	/// <summary>
	/// YubiPos and KeyPos supply target positions that the page 1 demo moves between.
	/// </summary>
	public RectTransform[] YubiPos;
	public GameObject KeyImageObj;
	public RectTransform[] KeyPos;
	public GameObject[] BGImageObj;
	public GameObject UseItemImageObj;
	public GameObject UseDoorObj;

	// Use this for initialization
	void Start ()
	{
		HowToRootObj.SetActive (false);
		// Must run before any page button, since the page handlers read this array's length.
		SetPageCoroutine = new Coroutine[ 2];
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	public void PushHowToButton(){
		PageNum = 0;
		LinkTitleScript.PlaySound (0, 1.0f);
		SetLanguage ();
		HowToRootObj.SetActive (true);
		StartMenuObj.SetActive (false);
		SetPage ();
		SetPageText ();
		// Page 0's demo starts here; page 1's starts from the right button.
		SetPageCoroutine[0] = StartCoroutine (CoSetPage0 ());
	}
	/// <summary>
	/// Shows the page 0 background and swaps the two finger images every 0.4 seconds until stopped.
	/// </summary>
	IEnumerator CoSetPage0(){
		BGImageObj [ 0].SetActive (true);
		BGImageObj [ 1].SetActive (false);
		YubiImage [ 0].SetActive (true);
		YubiImage [ 1].SetActive (false);
		while (true) {
			yield return new WaitForSeconds (0.4f);
			YubiImage [ 0].SetActive (false);
			YubiImage [ 1].SetActive (true);
			yield return new WaitForSeconds (0.4f);
			YubiImage [ 0].SetActive (true);
			YubiImage [ 1].SetActive (false);
		}
	}
	/// <summary>
	/// Loops a scripted demo: the finger slides to YubiPos[1] over 1.2 seconds and taps, the key
	/// grows from scale 1 to 3 on its way to KeyPos[0] over 0.5 seconds, shrinks back to 1 moving
	/// to KeyPos[1] over 1 second, the finger moves to YubiPos[2] and taps, the use-item image
	/// appears, the finger moves to YubiPos[3] and taps, then the key gives way to the door image.
	/// Each pass starts by resetting positions, scale and visibility.
	/// </summary>
	IEnumerator CoSetPage1(){
		while (true) {
			BGImageObj [ 0].SetActive (false);
			BGImageObj [ 1].SetActive (true);
			YubiImage1 [ 0].SetActive (true);
			YubiImage1 [ 1].SetActive (false);
			UseItemImageObj.SetActive (false);
			UseDoorObj.SetActive (false);
			KeyImageObj.SetActive (true);

			YubiImageRoot1.GetComponent<RectTransform> ().anchoredPosition = YubiPos [ 0].anchoredPosition;
			KeyImageObj.GetComponent<RectTransform> ().anchoredPosition = KeyPos [ 2].anchoredPosition;
			KeyImageObj.GetComponent<RectTransform> ().localScale = new Vector3 (1, 1, 1);

			// Each move is a time-based lerp where p is the fraction of Timer elapsed; at 60
			// frames per second this 1.2 second move takes about 72 frames, and since Mathf.Lerp
			// clamps p the last frame lands exactly on the target.
			float Timer = 1.2f;
			float t = 0f;
			float p = 0f;
			Vector2 orip = YubiImageRoot1.GetComponent<RectTransform> ().anchoredPosition;
			while (t < Timer) {
            
				t += Time.deltaTime;
				p = t / Timer;
				Vector2 pos = YubiImageRoot1.GetComponent<RectTransform> ().anchoredPosition;
				pos.x = Mathf.Lerp (orip.x, YubiPos [ 1].anchoredPosition.x, p);
				pos.y = Mathf.Lerp (orip.y, YubiPos [ 1].anchoredPosition.y, p);
				YubiImageRoot1.GetComponent<RectTransform> ().anchoredPosition = pos;
				yield return 0;
			}
			yield return new WaitForSeconds (0.4f);
			YubiImage1 [ 0].SetActive (false);
			YubiImage1 [ 1].SetActive (true);
			yield return new WaitForSeconds (0.4f);
			YubiImage1 [ 0].SetActive (true);
			YubiImage1 [ 1].SetActive (false);

			Timer = 0.5f;
			t = 0f;
			p = 0f;
			orip = KeyImageObj.GetComponent<RectTransform> ().anchoredPosition;
			while (t < Timer) {

				t += Time.deltaTime;
				p = t / Timer;
				Vector2 pos = KeyImageObj.GetComponent<RectTransform> ().anchoredPosition;
				pos.x = Mathf.Lerp (orip.x, KeyPos [ 0].anchoredPosition.x, p);
				pos.y = Mathf.Lerp (orip.y, KeyPos [ 0].anchoredPosition.y, p);
				KeyImageObj.GetComponent<RectTransform> ().anchoredPosition = pos;

				Vector3 sc = KeyImageObj.GetComponent<RectTransform> ().localScale;
				// Scale grows linearly with p: 1 at the start, 2 halfway, 3 at the end; the next
				// move reverses it with 3 - 2p.
				sc.x = 1 + p * 2;
				sc.y = 1 + p * 2;
				KeyImageObj.GetComponent<RectTransform> ().localScale = sc;

				yield return 0;
			}
			yield return new WaitForSeconds (0.5f);


			Timer = 1f;
			t = 0f;
			p = 0f;
			orip = KeyImageObj.GetComponent<RectTransform> ().anchoredPosition;
			while (t < Timer) {

				t += Time.deltaTime;
				p = t / Timer;
				Vector2 pos = KeyImageObj.GetComponent<RectTransform> ().anchoredPosition;
				pos.x = Mathf.Lerp (orip.x, KeyPos [ 1].anchoredPosition.x, p);
				pos.y = Mathf.Lerp (orip.y, KeyPos [ 1].anchoredPosition.y, p);
				KeyImageObj.GetComponent<RectTransform> ().anchoredPosition = pos;

				Vector3 sc = KeyImageObj.GetComponent<RectTransform> ().localScale;
				sc.x = 3 - p * 2;
				sc.y = 3 - p * 2;
				KeyImageObj.GetComponent<RectTransform> ().localScale = sc;

				yield return 0;
			}
			yield return new WaitForSeconds (0.5f);


			Timer = 1f;
			t = 0f;
			p = 0f;
			orip = YubiImageRoot1.GetComponent<RectTransform> ().anchoredPosition;
			while (t < Timer) {

				t += Time.deltaTime;
				p = t / Timer;
				Vector2 pos = YubiImageRoot1.GetComponent<RectTransform> ().anchoredPosition;
				pos.x = Mathf.Lerp (orip.x, YubiPos [ 2].anchoredPosition.x, p);
				pos.y = Mathf.Lerp (orip.y, YubiPos [ 2].anchoredPosition.y, p);
				YubiImageRoot1.GetComponent<RectTransform> ().anchoredPosition = pos;
				yield return 0;
			}
			yield return new WaitForSeconds (0.4f);
			YubiImage1 [ 0].SetActive (false);
			YubiImage1 [ 1].SetActive (true);
			yield return new WaitForSeconds (0.4f);
			YubiImage1 [ 0].SetActive (true);
			YubiImage1 [ 1].SetActive (false);
			UseItemImageObj.SetActive (true);
			Timer = 1f;
			t = 0f;
			p = 0f;
			orip = YubiImageRoot1.GetComponent<RectTransform> ().anchoredPosition;
			while (t < Timer) {

				t += Time.deltaTime;
				p = t / Timer;
				Vector2 pos = YubiImageRoot1.GetComponent<RectTransform> ().anchoredPosition;
				pos.x = Mathf.Lerp (orip.x, YubiPos [ 3].anchoredPosition.x, p);
				pos.y = Mathf.Lerp (orip.y, YubiPos [ 3].anchoredPosition.y, p);
				YubiImageRoot1.GetComponent<RectTransform> ().anchoredPosition = pos;
				yield return 0;
			}
			yield return new WaitForSeconds (0.4f);
			YubiImage1 [ 0].SetActive (false);
			YubiImage1 [ 1].SetActive (true);
			yield return new WaitForSeconds (0.4f);
			YubiImage1 [ 0].SetActive (true);
			YubiImage1 [ 1].SetActive (false);
			UseItemImageObj.SetActive (false);
			KeyImageObj.SetActive (false);
			UseDoorObj.SetActive (true);
			yield return new WaitForSeconds (1.0f);
		}
	}

	/// <summary>
	/// Reads the saved Language key, default 0; 0 picks Japanese, 1 English, and any other value
	/// leaves the texts unchanged.
	/// </summary>
	void SetLanguage(){
		Language = PlayerPrefs.GetInt ("Language", 0);
		for (int i = 0; i < HowToText.Length; i++) {
			if (Language == 0) {
				HowToText [ i].text = HowToTextJ [ i];
			} 
			else if (Language == 1) {
				HowToText [ i].text = HowToTextE [ i];
			}
		}
	}

	public void PushCloseButton(){
		LinkTitleScript.PlaySound (0, 1.0f);
		HowToRootObj.SetActive (false);
		StartMenuObj.SetActive (true);
		StopPageAnim ();
	}

	/// <summary>
	/// Stops all demos before changing page; with two pages, going left can only land on page 0, so
	/// only its demo is restarted here.
	/// </summary>
	public void PushLeftButton(){
		LinkTitleScript.PlaySound (0, 1.0f);
		StopPageAnim ();
		PageNum--;
		if (PageNum == -1) {
			PageNum = 0;
		}
		if (PageNum == 0) {
			SetPageCoroutine [ 0] = StartCoroutine (CoSetPage0 ());
		}

		SetPageText ();
		SetPage ();
	}
	/// <summary>
	/// PageNum wraps to 0 when it reaches the page count; only page 1's demo is started here.
	/// </summary>
	public void PushRightButton(){
		LinkTitleScript.PlaySound (0, 1.0f);
		StopPageAnim ();
		PageNum++;

		if (PageNum == SetPageCoroutine.Length) {
			PageNum = 0;
		} 
		if (PageNum == 1) {
			SetPageCoroutine [ 1] = StartCoroutine (CoSetPage1 ());
		} 
		else if (PageNum == 2) {
		}
		SetPageText ();
		SetPage ();
	}
	void StopPageAnim(){
		for (int i = 0; i < SetPageCoroutine.Length; i++) {
			if (SetPageCoroutine [ i] != null) {
				StopCoroutine (SetPageCoroutine [ i]);
			}
		}
	}
	/// <summary>
	/// One-based counter: PageNum 1 shows 2/2.
	/// </summary>
	void SetPageText(){
		int np = PageNum + 1;
		PageText.text = np.ToString () + "/" + SetPageCoroutine.Length;
	}
	/// <summary>
	/// The checks run in order and a later match overrides an earlier one: on the last page the
	/// third block replaces the second, leaving only the left button shown.
	/// </summary>
	void SetPage(){
		if (PageNum == 0) {
			LeftButtonObj.SetActive (false);
			RightButtonObj.SetActive (true);
		} 
		if (PageNum > 0) {
			LeftButtonObj.SetActive (true);
			RightButtonObj.SetActive (true);
		} 
		if (PageNum == SetPageCoroutine.Length - 1) {
			LeftButtonObj.SetActive (true);
			RightButtonObj.SetActive (false);
		} 
	}
}
