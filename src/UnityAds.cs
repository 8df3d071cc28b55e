/*
 * Starts a video ad and handles its failure. SetAdfuri checks the network: without it, a localized
 * failure notice appears, or the game returns to the title if it is ending. With a connection, it
 * starts the ad and mutes the BGM. The other handlers let tapping resume afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UnityAds : MonoBehaviour
{
	public GuiManager LinkGuiManager;
	public HintScript LinkHintScript;

	public GameObject NetChuuiObj;
	public Text NetChui;
	public string[] NetChuiText;
	public int Language=0;

	public AdfuriTest LinkAdfuriTest;


	void Start()
	{
		NetChuiText = new string[2];
		NetChuiText[0] = "動画が取得できませんでした。";
		NetChuiText[1] = "Failed to fetch video.";
		Language = PlayerPrefs.GetInt("Language", 0);
		// Language must be 0 or 1 to index NetChuiText.
		NetChui.text = NetChuiText[Language];
	}



	public void ShowRewardedAd()
	{

	}



	public void SetNetChuui()
	{
		if (LinkGuiManager.isEnding == true)
		{
			LinkGuiManager.SetReturnTitle();
		}
		else
		{
			NetChuuiObj.SetActive(true);
		}
	}

	public void PushNetChuiCloseButton()
	{
		NetChuuiObj.SetActive(false);
		StartCoroutine(CoPushNetChuiCloseButton());
	}

	/// <summary>
	/// Taps are re-enabled one frame after the notice closes, not in the same frame as the closing
	/// tap.
	/// </summary>
	IEnumerator CoPushNetChuiCloseButton()
	{
		yield return 0;
		LinkGuiManager.isTapStart = true;
	}





	public void SetFailedSkipped()
	{
		if (LinkGuiManager.isEnding == true)
		{
			LinkGuiManager.SetReturnTitle();
		}
		else
		{
			LinkGuiManager.isTapStart = true;
		}
	}


	public void SetAdfuri()
	{
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            //エラー処理
            if (LinkGuiManager.isDebug == true)
            {
                LinkAdfuriTest.DebugText.text = ("NotReachable");
            }
            SetNetChuui();
        }
        else
        {
            if (LinkGuiManager.isDebug == true)
            {
                LinkAdfuriTest.DebugText.text = ("Network OK");
            }
            LinkAdfuriTest.PushAdsense();
            // BGM is muted as the ad starts, and this script never unmutes it.
            LinkGuiManager.BGMAudioSource.mute = true;
        }
    }

}
