using UnityEngine;

/// <summary>
/// Saves a screenshot under Name when the "a" key goes down; each press overwrites the same file.
/// </summary>
public class ScreenshotScript : MonoBehaviour {

    public string Name = "Screenshot.png";

	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown("a"))
        {
            //画像書き出し
            Application.CaptureScreenshot(Name);
        }
    }
}
