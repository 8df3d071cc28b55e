using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The panel after the ending story, with the records kept for it: play time, taps and hints.
/// Its button back to the title is GuiManager.SetReturnTitle.
/// </summary>
public class EndPanelScript : MonoBehaviour
{
	public GuiManager LinkGuiManager;
	public HintScript LinkHintScript;
	public GameObject EndPanelObj;
	public Text EndTimeText;
	public Text EndTapText;
	public Text EndHintText;

	public void OpenEndPanel()
	{
		// Split as GuiManager.SetTimeText splits it: 3725.4 s shows 1:02:05.
		float t = LinkGuiManager.TimeCount;
		int hour = (int)(t / 3600);
		float t2 = t % 3600;
		int min = (int)(t2 / 60);
		int sec = (int)(t2 % 60);
		EndTimeText.text = hour + ":" + min.ToString("00") + ":" + sec.ToString("00");
		EndTapText.text = LinkGuiManager.TapCount.ToString();
		EndHintText.text = LinkHintScript.HintCount.ToString();
		EndPanelObj.SetActive(true);
	}
}
