/*
 * Shows a paged hint panel for the current puzzle. SetHintLevel picks the earliest unsolved puzzle
 * from the ChangeRoom flag array, OpenHint maps that level to one of the Hint0–Hint29 sprite
 * arrays, and SetHintPanel loads those sprites into the page objects and shows the first caption.
 * PushNextButton and PushPreButton then step PageNum through the pages, keeping the counter, arrow
 * buttons and caption in step. Captions come from the jagged HintPanelText table, which
 * SetHintText must build before any panel is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class HintScript : MonoBehaviour
{

	/// <summary>
	/// One sprite array per hint level; the number in the field name is the HintLevel value that
	/// OpenHint tests for it, and each element is one page of that hint.
	/// </summary>
	public Sprite[] Hint0;
	public Sprite[] Hint1;
	public Sprite[] Hint2;
	public Sprite[] Hint3;
	public Sprite[] Hint4;
	public Sprite[] Hint5;
	public Sprite[] Hint6;
	public Sprite[] Hint7;
	public Sprite[] Hint8;
	public Sprite[] Hint9;
	public Sprite[] Hint10;
	public Sprite[] Hint11;
	public Sprite[] Hint12;
	public Sprite[] Hint13;
	public Sprite[] Hint14;
	public Sprite[] Hint15;
	public Sprite[] Hint16;
	public Sprite[] Hint17;
	public Sprite[] Hint18;
	public Sprite[] Hint19;
	public Sprite[] Hint20;
	public Sprite[] Hint21;
	public Sprite[] Hint22;
	public Sprite[] Hint23;
	public Sprite[] Hint24;
	public Sprite[] Hint25;
	public Sprite[] Hint26;
	public Sprite[] Hint27;
	public Sprite[] Hint28;
	public Sprite[] Hint29;

	/// <summary>
	/// Page image objects; page i's sprite goes into element i, so there must be at least as many
	/// objects as the longest sprite array used. Pages stack: going forward activates the next
	/// object and leaves earlier ones on, while going back hides the one above.
	/// </summary>
	public GameObject[] HintPanelObj;
	public GameObject HintPanel;

	public UnityAds LinkUnityAds;
	public ChangeRoom LinkChangeRoom;
	public GuiManager LinkGuiManager;
	public TextController LinkTextController;

	/// <summary>
	/// Puzzle whose hint is shown: 0 to 18 as set by SetHintLevel, or -1 when none of the checked
	/// flags is 0.
	/// </summary>
	public int HintLevel;
	public Text PageText;
	public GameObject NextButton;
	public GameObject PreButton;
	/// <summary>
	/// Zero-based current page; PageLeng is the page count of the open hint and bounds it.
	/// </summary>
	public int PageNum;
	public int PageLeng = 1;
	/// <summary>
	/// Number of hint requests, written to PlayerPrefs on each accepted press.
	/// </summary>
	public int HintCount = 0;
	public Text HintText;
	public GameObject HintPanelTextObj;
	/// <summary>
	/// Captions indexed [language][level][page]; null until SetHintText runs, so paging before then
	/// throws.
	/// </summary>
	private string[][][] HintPanelText;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
				
	}
	public void SetHintText(){
		// Outer index is LinkTextController.LanguageMode (0 Japanese, 1 English), middle is
		// HintLevel, inner is PageNum. Each inner array needs at least as many entries as its
		// sprite array has pages, because the paging methods index it by PageNum.
		HintPanelText = new string[ 2][][];
		HintPanelText [ 0] = new string[ 20][];
		HintPanelText [ 1] = new string[ 20][];


		//--Japanese
		HintPanelText[ 0][0] = new string[]{
			"赤い魔法のビンが\nあるぞ！",
			"魔法のビンを拾って\nスモールドラゴンに\nぶつけよう！",
			""
		};
		HintPanelText[ 0][1] = new string[]{
			"スモールドラゴン\nの下に\nなにか数字が\n書いてある。",
			"スモールドラゴンの\n後ろにある\n宝箱にタッチ。",
			"ダイアルに\nさっき覚えた\n数字を入力\nしよう。",
			"４１５と入力\n青い魔法のビンを\nゲット！"
		};
		HintPanelText[ 0][2] = new string[]{
			"ゴーレムがいるぞ！",
			"青い魔法のビンを\nゴーレムに\nぶつけよう！"
		};
		HintPanelText[ 0][3] = new string[]{
			"キノコを発見！\nしかし\nキノコをゲット\nできない、",
			"横に落ちている\n毒薬を\nキノコに\n振りかけよう。",
			"毒キノコ\nゲット！"
		};
		HintPanelText[ 0][4] = new string[]{
			"サイのような\nモンスターが\nいるぞ！",
			"お腹が減って\nいるように\n見える。",
			"毒キノコを\n食べさせて\nみよう。"
		};
		HintPanelText[ 0][5] = new string[]{
			"ゴーレムの\n後ろに\n斧のような\nものがある。",
			"斧をゲット"
		};
		HintPanelText[ 0][6] = new string[]{
			"高い塔の石碑\nの左横に\n樽がある。",
			"斧のようなもの\nがあれば\n壊せそうだ！",
			"中から\n黒い魔法のビン\nが出てきた。",
			"黒い魔法のビン\nゲット！"
		};
		HintPanelText[ 0][7] = new string[]{
			"スケルトン\nがいるぞ！",
			"黒い魔法のビンには\nアンデッドの力を\n無効にする\n効果がある",
			"黒い魔法のビンを\nスケルトンに\nぶつけよう！"
		};
		HintPanelText[ 0][8] = new string[]{
			"最初の宝箱の\n後ろに\n何かあるぞ！",
			"たいまつを発見！"
		};
		HintPanelText[ 0][9] = new string[]{
			"誰かが\nたき火をしている\nようだが\n姿が見当たらない。",
			"このたき火を\n利用して\nたいまつに\n火をつけよう。",
			"火のついた\nたいまつを\nゲット！"
		};
		HintPanelText[ 0][10] = new string[]{
			"スケルトンの\n後ろに\n洞窟がある。",
			"暗くて\n何も見えない。",
			"さっき\n火をつけた\nたいまつを\n使ってみよう！",
			"たいまつを\n選んで画面を\nタップ。"
		};
		HintPanelText[ 0][11] = new string[]{
			"洞窟に\n入ったところの\n左側に宝箱発見！",
			"鍵がかかっている\nようだ。",
			"四つの穴の開いた\n石碑の後ろに\nヒントが\n書いてあった。",
			"そのヒントによると\n上から４３６\nと入力！",
			"緑の玉をゲット！"
		};
		HintPanelText[ 0][12] = new string[]{
			"洞窟の\n曲がり角に\n怪しげな\n押しボタンがあるぞ。",
			"たしか\n塔の石碑に\nヒントが\n書いてあった。",
			"左右左右左\nと押して\n右にあるマークを\n押す。",
			"アックス\nゲット！"
		};
		HintPanelText[ 0][13] = new string[]{
			"洞窟の角を曲がると\nモンスターが道を\nふさいでいるぞ。",
			"アックスを\n使えば\n倒せるかもしれない！"
		};
		HintPanelText[ 0][14] = new string[]{
			"洞窟の\n出口付近の\n左側に\n宝箱があるぞ。",
			"星と雷の\nスイッチがある。",
			"たしかヒントは\n洞窟入り口の\n右にある石碑に\n書いてあった。",
			"星雷雷星星雷",
			"黄色い玉を\nゲット！"
		};
		HintPanelText[ 0][15] = new string[]{
			"塔の石碑の右に\n宝箱がちらっと\n見えるぞ。",
			"たしかヒントは\n四つの穴の石碑の\n後ろに書いてあった。",
			"",
			"青い玉を\nゲット！"
		};
		HintPanelText[ 0][16] = new string[]{
			"ホワイトドラゴンの\n右横に宝箱があるぞ。",
			"たしかヒントは\n洞窟の床に\n書いてあった",
			"",
			"眠り薬を\nゲット！"
		};
		HintPanelText[ 0][17] = new string[]{
			"ホワイトドラゴン\nの後ろに\n赤い玉があるぞ。",
			"眠り薬を\nホワイトドラゴンに\nぶつけよう。",
			"赤い玉\nゲット！"
		};
		HintPanelText[ 0][18] = new string[]{
			"四つの穴の石碑\nに玉をおこう。",
			"色の順番は\n塔の石碑を\nみてみよう。",
			"",
			"鍵をゲット！"
		};
		
		HintPanelText[ 0][19] = new string[]{
			"LEVELー8\n”最後のダンジョン”",
			"8っつの鍵を集めろ！！",
			"さあ、スタート！！！"
		};

		//English
		HintPanelText [ 1][0] = new string[]{
			"Find Magic\nRed bottle.",
			"Use the bottle\nto the dragon."
		};
		HintPanelText [ 1][1] = new string[]{
			"Find\nthe number around the dragon.",
			"Touch\nthe tresure\nbox bihind\nthe dragon.",
			"Dilal 415.\nGet\nMagic Bule\nbottle."
		};
		HintPanelText [ 1][2] = new string[]{
			"It's a golem!",
			"Use the Magig\nBlue bottle\nto the golem. "
		};
		HintPanelText [ 1][3] = new string[]{
			"It's a mashrooom.\nBut you can't get.",
			"Use the poison\nand sprinkle\non it",
			"Get the\npoison\nmashroom."
		};
		HintPanelText [ 1][4] = new string[]{
			"It's a big\nmonster.",
			"He looks hungry.",
			"Give him the\npoison mushroom."
		};
		HintPanelText [ 1][5] = new string[]{
			"Something behind the golem.",
			"Get the axe."
		};
		HintPanelText [ 1][6] = new string[]{
			"It's a barrel besides the tall monument.",
			"Brake the barrel with the axe.",
			"Get the Magic Black bottle. "
		};
		HintPanelText [1][7] = new string[]{
			"It's a skeleton.",
			"Magic Black bottle\nhas the effect of\ninvalidating the\npower of Undead.",
			"Hit the\nMagic Black bottle\nto the skeleton."
		};
		HintPanelText [1][8] = new string[]{
			"Something behind\nthe first\ntreasure box. ",
			"Get a torch.",
			""
		};
		HintPanelText [1][9] = new string[]{
			"It's a bonfire\nbut no one here.",
			"Light the torch\nby bonfire.",
			"Get a torch\nwith fire!"
		};
		HintPanelText [1][10] = new string[]{
			"There is a \ncave behind\nthe skeleton. ",
			"It's dark\nYou cann't\nsee anything.",
			"Use the \ntorchwith fire.",
			"Choose a torch\nand tap\nthe screen.",
			""
		};
		HintPanelText [1][11] = new string[]{
			"It's a\ntreasure box\non the left",
			"It's locked.",
			"Check the back\nof the large\nmonument\nwith 4 holes.",
			"4-3-6\nfrom the top.",
			"Get\nthe Green ball!",
			"",
			""
		};

		HintPanelText [1][12] = new string[]{
			"There're push\nbuttons\nat the corner\nof the cave.",
			"The tall stone\nmonument has\nthe hint.",
			"Tap L,R,L,R,L\nand the mark\non the right.",
			"Get an axe!",
			"",
			""
		};
		HintPanelText [1][13] = new string[]{
			"The monster\nblocks the way.",
			"Use the axe."
		};
		HintPanelText [1][14] = new string[]{
			"There's a\ntreasure box\non the left\nnear the exit.",
			"You find star\nand lightning\nbuttons.",
			"Check\nthe left monument\nat the cave\nentrance.",
			"Star=S, Lightning=L,\nS,L,L,S,S,L",
			"Get the yellow ball!",
			"",
			""
		};
		HintPanelText [1][15] = new string[]{
			"Find the\ntreasure box\nat the right beside\nthe tall monument. ",
			"Check the monument\nwith 4 holes.",
			"",
			"Get the blue ball!"
		};
		HintPanelText [1][16] = new string[]{
			"There's a\ntreasure box besides\nthe white dragon.",
			"Check the ground\nof the cave.",
			"",
			"Get\nthe sleeping powder."
		};
		HintPanelText [1][17] = new string[]{
			"There's a\nred ball behind\nthe white dragon",
			"Use\nthe sleeping powder\nto white dragon.",
			"Get the red ball!",
			"",
			""
		};
		HintPanelText [1][18] = new string[]{
			"Place balls\non the 4 holes.",
			"Check the hint\non the tall monument.",
			"",
			"Get the key!",
			""
		};
		HintPanelText [1][19] = new string[]{
			"LEVELー8\n”Dungeon”",
			"START!!!",
			"",
			"",
			""
		};
	}

	/// <summary>
	/// Presses are ignored until LinkGuiManager.isTapStart is true. The same count is saved under
	/// two keys.
	/// </summary>
	public void PushHintButton(){
		if (!LinkGuiManager.isTapStart)
			return;

		HintCount++;
		PlayerPrefs.SetInt ("HintCount", HintCount);
		PlayerPrefs.SetInt ("HintCountBak", HintCount);


		// On Android and iOS the request goes to LinkUnityAds.SetAdfuri; on every other platform,
		// the editor included, the panel opens at once.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			
			//Ads
			LinkUnityAds.SetAdfuri ();
			
		} 
		else {
			OpenHint ();
		}
	}
	/// <summary>
	/// Leaves the hint screen by loading the scene named Inter.
	/// </summary>
	public void PushBackMenu(){
		SceneManager.LoadScene ("Inter");
	}
	/// <summary>
	/// Rebuilds the panel for the current puzzle: hides every page object, shows page 0, then
	/// either closes everything when no hint applies or loads the matching sprite set.
	/// </summary>
	public void OpenHint(){
		
		// The coroutine waits one second before turning the screen portrait, so the rest of this
		// method has already run by then.
		ScreenOrientationPortrait ();

		SetHintLevel ();
		HintPanel.SetActive (true);

		// Hiding all pages first clears pages left visible by an earlier PushNextButton.
		for (int i = 0; i < HintPanelObj.Length; i++) {
			HintPanelObj [i].SetActive (false);
		}
		HintPanelObj [0].SetActive (true);
		// -1 means SetHintLevel found no unset flag, so the panel that was just shown is closed
		// again.
		if (HintLevel == -1) {
			HintPanelObj [0].SetActive (false);
			HintPanel.SetActive (false);
		}
		else if (HintLevel == 0) {
			SetHintPanel (Hint0);
		} 
		else if (HintLevel == 1) {
			SetHintPanel (Hint1);
		} 
		else if (HintLevel == 2) {
			SetHintPanel (Hint2);
		}
		else if (HintLevel == 3) {
			SetHintPanel (Hint3);
		}
		else if (HintLevel == 4) {
			SetHintPanel (Hint4);
		}
		else if (HintLevel == 5) {
			SetHintPanel (Hint5);
		}
		else if (HintLevel == 6) {
			SetHintPanel (Hint6);
		}
		else if (HintLevel == 7) {
			SetHintPanel (Hint7);
		}
		else if (HintLevel == 8) {
			SetHintPanel (Hint8);
		}
		else if (HintLevel == 9) {
			SetHintPanel (Hint9);
		}
		else if (HintLevel == 10) {
			SetHintPanel (Hint10);
		}
		else if (HintLevel == 11) {
			SetHintPanel (Hint11);
		}
		else if (HintLevel == 12) {
			SetHintPanel (Hint12);
		}
		else if (HintLevel == 13) {
			SetHintPanel (Hint13);
		}
		else if (HintLevel == 14) {
			SetHintPanel (Hint14);
		}
		else if (HintLevel == 15) {
			SetHintPanel (Hint15);
		}
		else if (HintLevel == 16) {
			SetHintPanel (Hint16);
		}
		else if (HintLevel == 17) {
			SetHintPanel (Hint17);
		}
		else if (HintLevel == 18) {
			SetHintPanel (Hint18);
		}
		else if (HintLevel == 19) {
			SetHintPanel (Hint19);
		}
		else if (HintLevel == 20) {
			SetHintPanel (Hint20);
		}
		else if (HintLevel == 21) {
			SetHintPanel (Hint21);
		}
		else if (HintLevel == 22) {
			SetHintPanel (Hint22);
		}
		else if (HintLevel == 23) {
			SetHintPanel (Hint23);
		}
		else if (HintLevel == 24) {
			SetHintPanel (Hint24);
		}
		else if (HintLevel == 25) {
			SetHintPanel (Hint25);
		}
		else if (HintLevel == 26) {
			SetHintPanel (Hint26);
		}
		else if (HintLevel == 27) {
			SetHintPanel (Hint27);
		}
		else if (HintLevel == 28) {
			SetHintPanel (Hint28);
		}
		else if (HintLevel == 29) {
			SetHintPanel (Hint29);
		}
	}
	/// <summary>
	/// Copies one sprite per page into HintPanelObj and resets paging: for a 3-page hint the
	/// counter reads 1/3, PageLeng becomes 3, back is hidden and next is shown because 3 &gt; 1.
	/// The caption lookup uses HintLevel, so it must already match the sprite set passed in.
	/// </summary>
	public void SetHintPanel(Sprite[] p){
		for (int i = 0; i < p.Length; i++) {
			HintPanelObj[i].GetComponent<Image>().sprite = p[i];
		}
		PageText.text = 1 + "/" + p.Length.ToString ();
		if (p.Length > 1) {
			NextButton.SetActive (true);
		} 
		else {
			NextButton.SetActive (false);
		}
		PreButton.SetActive (false);
		PageNum = 0;
		PageLeng = p.Length;
		HintPanelTextObj.GetComponent<Text> ().text = HintPanelText [LinkTextController.LanguageMode] [HintLevel] [0];
	}
	/// <summary>
	/// Advances one page, clamped at the last: with PageLeng 3, a press at PageNum 2 makes it 3,
	/// which is reset to 2, so the counter stays at 3/3. The page object reached is activated on
	/// top of the earlier ones.
	/// </summary>
	public void PushNextButton(){
		PageNum++;
		if (PageNum == PageLeng) {
			PageNum = PageLeng - 1;
		}
		int pp = PageNum + 1;
		PageText.text = pp + "/" + PageLeng;
		HintPanelObj [PageNum].SetActive (true);
		// Past page 0 the back button appears; on the last page the next button is hidden.
		if (PageNum > 0) {
			PreButton.SetActive (true);
		} 
		if (PageNum == PageLeng - 1) {
			NextButton.SetActive (false);
		} 
		HintPanelTextObj.GetComponent<Text> ().text = HintPanelText [LinkTextController.LanguageMode] [HintLevel] [PageNum];
	}
	/// <summary>
	/// Steps back one page, clamped at 0, and hides the page object just above the new PageNum;
	/// from PageNum 2 it hides object 2 and shows 2/N. At page 0 back is hidden, and any page short
	/// of the last re-enables next.
	/// </summary>
	public void PushPreButton(){
		PageNum--;
		if (PageNum < 0) {
			PageNum = 0;
		}
		int pp = PageNum + 1;
		PageText.text = pp + "/" + PageLeng;
		HintPanelObj [PageNum + 1].SetActive (false);
		if (PageNum == 0) {
			PreButton.SetActive (false);
		}
		if (PageNum < PageLeng - 1) {
			NextButton.SetActive (true);
		} 
		HintPanelTextObj.GetComponent<Text> ().text = HintPanelText [LinkTextController.LanguageMode] [HintLevel] [PageNum];
	}

	/// <summary>
	/// Hides the panel; page objects keep their state until the next OpenHint resets them.
	/// </summary>
	public void CloaseHint(){
		HintPanel.SetActive (false);
		StartCoroutine (CoCloaseHint ());
	}
	IEnumerator CoCloaseHint(){
		yield return 0;
	}

	/// <summary>
	/// Finds the earliest unsolved puzzle. Every zero flag overwrites HintLevel, and the checks run
	/// from the latest puzzle back to the first, so the last match wins: if flags 4 and 9 are both
	/// 0, HintLevel ends at 1, not 4. The flag indices are not in numeric order; each level has its
	/// own index.
	/// </summary>
	public void SetHintLevel(){
		// Stays -1 when none of the checked flags is 0.
		HintLevel = -1;

		if (LinkChangeRoom.NazoFlag [40] == 0) {
			HintLevel = 18;
		}
		if (LinkChangeRoom.NazoFlag [30] == 0) {
			HintLevel = 17;
		}
		if (LinkChangeRoom.NazoFlag [28] == 0) {
			HintLevel = 16;
		}
		if (LinkChangeRoom.NazoFlag [21] == 0) {
			HintLevel = 15;
		}
		if (LinkChangeRoom.NazoFlag [26] == 0) {
			HintLevel = 14;
		}
		if (LinkChangeRoom.NazoFlag [22] == 0) {
			HintLevel = 13;
		}
		if (LinkChangeRoom.NazoFlag [19] == 0) {
			HintLevel = 12;
		}
		if (LinkChangeRoom.NazoFlag [24] == 0) {
			HintLevel = 11;
		}
		if (LinkChangeRoom.NazoFlag [17] == 0) {
			HintLevel = 10;
		}
		if (LinkChangeRoom.NazoFlag [12] == 0) {
			HintLevel = 9;
		}
		if (LinkChangeRoom.NazoFlag [10] == 0) {
			HintLevel = 8;
		}
		if (LinkChangeRoom.NazoFlag [16] == 0) {
			HintLevel = 7;
		}
		if (LinkChangeRoom.NazoFlag [14] == 0) {
			HintLevel = 6;
		}
		if (LinkChangeRoom.NazoFlag [15] == 0) {
			HintLevel = 5;
		}
		if (LinkChangeRoom.NazoFlag [9] == 0) {
			HintLevel = 4;
		}
		if (LinkChangeRoom.NazoFlag [8] == 0) {
			HintLevel = 3;
		}
		if (LinkChangeRoom.NazoFlag [5] == 0) {
			HintLevel = 2;
		}
		if (LinkChangeRoom.NazoFlag [4] == 0) {
			HintLevel = 1;
		}
		if (LinkChangeRoom.NazoFlag [2] == 0) {
			HintLevel = 0;
		}
	}

	/// <summary>
	/// Sets portrait orientation one second after the call, through a coroutine.
	/// </summary>
	public void ScreenOrientationPortrait(){
		StartCoroutine (CoScreenOrientationPortrait ());
	}
	IEnumerator CoScreenOrientationPortrait(){
		yield return new WaitForSeconds (1f);
		Screen.orientation = ScreenOrientation.Portrait;
	}
}
