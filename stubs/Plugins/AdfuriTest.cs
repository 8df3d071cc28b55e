// Stand-in of the reward-video ad component: no ad network here, so a request fails as an
// unfetched video does and the failure goes to the game's own handler.
using UnityEngine;
using UnityEngine.UI;

public class AdfuriTest : MonoBehaviour
{
	public Text DebugText;
	public UnityAds LinkUnityAds;

	public void PushAdsense()
	{
		DebugText.text = "Failed to fetch video.";
		LinkUnityAds.SetNetChuui();
	}
}
