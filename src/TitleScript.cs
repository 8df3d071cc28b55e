/*
 * Drives the title screen: Start reads saved settings and progress from PlayerPrefs and applies
 * them through the same handlers the buttons call, then decides which of the new-game, continue
 * and load buttons appear. Each of the language, color, resolution and BGM selectors keeps a
 * current value and an Old copy, and applies and saves a choice only when the two differ. The Old
 * fields' starting values therefore decide what Start actually reapplies. Menus switch by
 * activating one panel and hiding another, and every quit path first releases the native ad.
 * Static fields survive scene reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.Audio;
using AmplifyColor;

public class TitleScript : MonoBehaviour
{

    bool isQuit = false;
    Coroutine QuitCoroutine;
    public GameObject OuitImageObj;

	public GameObject LoadButtonObj;
	public GameObject StartButtonObj;
	public GameObject ContinueButtonObj;
	public GameObject NewGameButtonObj;
	public GameObject ModoruButtonObj;
	public GameObject QuitButtonObj;

	public GameObject QuitMenuObj;
	public GameObject StartMenuObj;
	public GameObject SetteiMenuObj;

	/// <summary>
	/// Static so the size captured on the first title load survives scene reloads; capturing it
	/// again after SetResolution would scale an already reduced size.
	/// </summary>
	static int OriWidth = 0;
	static int OriHeight = 0;
	public GameObject[] KaizouButton;
	public Text HeightText;
	public Text DisplayResolutionText;
	/// <summary>
	/// Selected resolution option, 0 to 3. OldKaizou starts at 0, so a stored 0 leaves the
	/// resolution untouched on start.
	/// </summary>
	int Kaizou = 0;
	int OldKaizou = 0;
	
	int FirstTime = 0;

	public GameObject ImageCamera;
	public AmplifyColorEffect LinkAmplifyColorEffect;
	public GameObject[] ColorButton;
	/// <summary>
	/// 0 turns the color effect off; any n above 0 applies LUTTexture[n-1].
	/// </summary>
	int Color = 0;
	int OldColor = 0;
	public Texture[] LUTTexture;

	public GameObject[] LanguageButton;
	/// <summary>
	/// Index into every localized array, 0 Japanese and 1 English by the order in SetText. A stored
	/// -1 means follow the system language, and the -2 starting values match no valid index, so the
	/// first selection on start is always applied.
	/// </summary>
	int Language = -2;
	int OldLanguage = -2;


	/// <summary>
	/// Sized in Start for 200 flags, 5 box slots and 100 items; PushDebugSave copies the matching
	/// progress keys through them.
	/// </summary>
	int[] DebugNazoFlag;
	int[] DebugBoxItemNum;
	int[] DebugItemNum;
	/// <summary>
	/// Becomes 1 once PushDebugSave has made a copy; it controls the load button and which save
	/// warning text is shown.
	/// </summary>
	public int SavePlayData = 0;

	public AudioClip[] AudioClipSound;


	public GameObject[] PlayBGMButton;
	public int PlayBGM = 0;
	public int OldPlayBGM = 0;


	//*****************************
	// 言語
	//*****************************
	public Text TitleObjText;
	/// <summary>
	/// Each string array here is indexed by Language.
	/// </summary>
	public string[] TitleText;

	public Text NewGameObjText;
	public string[] NewGameText;

	public Text ContinueObjText;
	public string[] ContinueText;

	public Text StartObjText;
	public string[] StartText;

	public Text LoadObjText;
	public string[] LoadText;

	public Text SaveObjText;
	public string[] SaveText;

	public Text DeleteObjText;
	public string[] DeleteText;




	public GameObject NewGameChuuiObj;
	public Text NewGameChuuiObjText;
	public string[] NewGameChuuiText;

	public Text SaveGameChuuiObjText;
	public string[] SaveGameChuuiText;

	public GameObject LoadGameChuuiObj;
	public Text LoadGameChuuiObjText;
	public string[] LoadGameChuuiText;

	public GameObject DelOKPanelObj;
	public Text DelGameChuuiObjText;
	public string[] DelGameChuuiText;

	public GameObject SaveOKPanelObj;

	public GameObject PlayDataSaveObj;
	public GameObject SetteiButtonObj;



	public bool isStart;
	public GameObject ButtonSet;


	/// <summary>
	/// Static, so the WebGL splash shows once per process rather than on every return to the title.
	/// </summary>
	static int MacSplash = 0;
	public GameObject MacSplashObj;

	public Image TitleObjImage;
	public Sprite[] TitleSprite;

	public Color ButtonOff;
	public Color ButtonOn;

	public GameObject CloseNativeButtonObj;
	/// <summary>
	/// Static: 0 on the first title load; SetPlayNativeAd switches it to 1, so later loads start
	/// the native ad.
	/// </summary>
	static int NativeAd = 0;



	//*****************************

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;
        // Off by default so that a stored color of 0, which matches OldColor and skips
        // SetColorChange, leaves the effect disabled.
        ImageCamera.GetComponent<AmplifyColorEffect>().enabled = false;

        SetText();

        // Only the first Start in the process records the size, and later reloads keep it as the
        // base for every scale option.
        if (OriWidth == 0)
        {
            OriWidth = Screen.width;
            OriHeight = Screen.height;
        }

        DebugNazoFlag = new int[200];
        DebugBoxItemNum = new int[5];
        DebugItemNum = new int[100];

        // Each progress value is read from its main key and, if that gives 0, from its Bak copy.
        FirstTime = PlayerPrefs.GetInt("FirstTime", 0);
        if (FirstTime == 0)
        {
            FirstTime = PlayerPrefs.GetInt("FirstTimeBak", 0);
        }
        SavePlayData = PlayerPrefs.GetInt("SavePlayData", 0);
        if (SavePlayData == 0)
        {
            SavePlayData = PlayerPrefs.GetInt("SavePlayDataBak", 0);
        }

        Kaizou = PlayerPrefs.GetInt("Kaizou", 0);
        // Reapplies the stored resolution choice without a sound, then fills the height label a
        // frame later.
        StarKaizouButton(Kaizou);
        GetKaizou();
		DisplayResolutionText.text = "Display Resolution";

        // When nothing is stored, the default of 2 selects LUTTexture[1].
        Color = PlayerPrefs.GetInt("Color", 2);
        PushColorButton(Color);

        // The default of -1 lets StartLanguageButton choose from the system language.
        Language = PlayerPrefs.GetInt("Language", -1);
        StartLanguageButton(Language);

        PlayBGM = PlayerPrefs.GetInt("PlayBGM", 0);
        SetBGMButton(PlayBGM);



        StartMenuObj.SetActive(true);
        SetteiMenuObj.SetActive(false);
        QuitMenuObj.SetActive(false);

        // Must follow the PlayerPrefs reads above, since it chooses buttons from FirstTime and
        // SavePlayData.
        SetFirstTime();


        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            StartCoroutine(SetMacSplash());
        }

        SetPlayNativeAd();

    }


    void Update()
    {

        // Escape backs out of the settings menu when it is open; otherwise it opens the quit menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(SetteiMenuObj.activeSelf == true)
            {
                PushSetteiModoruButton();
            }
            else
            {
                PushQuitEscButton();
            }
        }

    }

    /// <summary>
    /// The first call in a process only sets the flag; each later call, on every return to the
    /// title, starts the native ad coroutine.
    /// </summary>
    void SetPlayNativeAd()
    {
        if (NativeAd == 0)
        {
            NativeAd = 1;
        }
        else
        {
            StartCoroutine(CoPlayNativeAd());
        }
    }

    /// <summary>
    /// Shows the splash for two seconds; the flag is set only after the wait.
    /// </summary>
    IEnumerator SetMacSplash()
    {
        if (MacSplash == 0)
        {
            MacSplashObj.SetActive(true);
            yield return new WaitForSeconds(2.0f);
            MacSplashObj.SetActive(false);
            MacSplash = 1;
        }
    }



    /// <summary>
    /// Fills these texts in code: index 0 is Japanese and 1 English. SaveGameChuuiText has a second
    /// pair at 2 and 3 for when no save copy exists yet.
    /// </summary>
    void SetText()
    {
		TitleText = new string[2];
		TitleText[0] = "脱出ゲーム！\n錬金術師の家";
		TitleText[1] = "Escape!\nAlchemist's House";

		NewGameChuuiText = new string[2];
		NewGameChuuiText[0] = "つづきからのデータは消えます\n必要であれば、設定画面から\nセーブしましょう。";
		NewGameChuuiText[1] = "Saved data will be lost.\nYou can save in the setting screen.";

		SaveGameChuuiText = new string[4];
        SaveGameChuuiText[0] = "以前のセーブデータは消えます。";
		SaveGameChuuiText[1] = "Saved data will be lost.";
		SaveGameChuuiText[2] = "セーブします。";
		SaveGameChuuiText[3] = "Save the data.";

		DelGameChuuiText = new string[2];
		DelGameChuuiText[0] = "セーブデータを消して、\nアプリを終了します。";
		DelGameChuuiText[1] = "Delete the saved data \nand quit the application.";

		LoadGameChuuiText = new string[2];
		LoadGameChuuiText[0] = "つづきからのデータは\n上書きされます。";
		LoadGameChuuiText[1] = "Saved data will be overwritten.";

    }


    /// <summary>
    /// UI handler: resets every BGM button to normal scale and the off color, then enlarges and
    /// colors the chosen one. On a real change it plays the click sound and stores the choice. a
    /// must be a valid index into PlayBGMButton.
    /// </summary>
    public void PushBGMButton(int a)
    {
        PlayBGM = a;

        for (int i = 0; i < PlayBGMButton.Length; i++)
        {
            PlayBGMButton[i].transform.localScale = new Vector3(1, 1, 1);
            PlayBGMButton[i].GetComponent<Image>().color = ButtonOff;
        }
        PlayBGMButton[a].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        PlayBGMButton[a].GetComponent<Image>().color = ButtonOn;

        if (PlayBGM != OldPlayBGM)
        {
            PlaySound(0, 1.0f);
            OldPlayBGM = PlayBGM;
            PlayerPrefs.SetInt("PlayBGM", PlayBGM);
        }
    }

    /// <summary>
    /// Same as PushBGMButton but silent, for restoring the stored choice in Start. Because
    /// OldPlayBGM starts at 0, a stored 0 is not written back.
    /// </summary>
    public void SetBGMButton(int a)
    {
        PlayBGM = a;

        for (int i = 0; i < PlayBGMButton.Length; i++)
        {
            PlayBGMButton[i].transform.localScale = new Vector3(1, 1, 1);
            PlayBGMButton[i].GetComponent<Image>().color = ButtonOff;
        }
        PlayBGMButton[a].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        PlayBGMButton[a].GetComponent<Image>().color = ButtonOn;

        if (PlayBGM != OldPlayBGM)
        {
            OldPlayBGM = PlayBGM;
            PlayerPrefs.SetInt("PlayBGM", PlayBGM);
        }
    }


    /// <summary>
    /// FirstTime 0 means no game has been started, so only new game is offered; 1 shows continue as
    /// well, and any other value leaves both buttons as they are. The load button follows
    /// SavePlayData.
    /// </summary>
    public void SetFirstTime()
    {
        if (FirstTime == 0)
        {
            ContinueButtonObj.SetActive(false);
            NewGameButtonObj.SetActive(true);
        }
        else if (FirstTime == 1)
        {
            ContinueButtonObj.SetActive(true);
            NewGameButtonObj.SetActive(true);
        }

        if (SavePlayData == 0)
        {
            LoadButtonObj.SetActive(false);
        }
        else
        {
            LoadButtonObj.SetActive(true);
        }
    }


    /// <summary>
    /// Start-time variant of PushLanguageButton: it resolves -1 to 0 on a Japanese system and to 1
    /// otherwise, highlights that button, saves when the value differs from OldLanguage, and
    /// refreshes the texts even when nothing changed.
    /// </summary>
    public void StartLanguageButton(int a)
    {
        if (a == -1)
        {
            if (Application.systemLanguage == SystemLanguage.Japanese)
            {
                a = 0;
            }
            else
            {
                a = 1;
            }
            SetLanguageChange(a);
        }


        Language = a;
        for (int i = 0; i < LanguageButton.Length; i++)
        {
            LanguageButton[i].transform.localScale = new Vector3(1, 1, 1);
			LanguageButton[i].GetComponent<Image>().color = ButtonOff;
        }
        LanguageButton[a].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		LanguageButton[a].GetComponent<Image>().color = ButtonOn;

        if (Language != OldLanguage)
        {
            SetLanguageChange(a);
        }

        SetLanguageChangeObj();
    }

    /// <summary>
    /// UI handler: texts are refreshed, with a click sound, only when the choice differs from
    /// OldLanguage.
    /// </summary>
    public void PushLanguageButton(int a)
    {
        Language = a;
        for (int i = 0; i < LanguageButton.Length; i++)
        {
            LanguageButton[i].transform.localScale = new Vector3(1, 1, 1);
			LanguageButton[i].GetComponent<Image>().color = ButtonOff;
        }
        LanguageButton[a].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		LanguageButton[a].GetComponent<Image>().color = ButtonOn;

        if (Language != OldLanguage)
        {
            PlaySound(0, 1.0f);
            SetLanguageChange(a);
            SetLanguageChangeObj();
        }
    }

    /// <summary>
    /// Saves the Language field (the argument is not read) and records it as OldLanguage.
    /// </summary>
    void SetLanguageChange(int a)
    {
        OldLanguage = Language;
        PlayerPrefs.SetInt("Language", Language);
    }


    /// <summary>
    /// Swaps the title sprite and every localized text for the current Language, so TitleSprite and
    /// each text array need an entry at that index.
    /// </summary>
    void SetLanguageChangeObj()
    {
        TitleObjImage.sprite = TitleSprite[Language];
        TitleObjText.text = TitleText[Language];
        NewGameObjText.text = NewGameText[Language];
        ContinueObjText.text = ContinueText[Language];
        StartObjText.text = StartText[Language];
        LoadObjText.text = LoadText[Language];
        SaveObjText.text = SaveText[Language];
        DeleteObjText.text = DeleteText[Language];
        NewGameChuuiObjText.text = NewGameChuuiText[Language];

        // With a save copy present, the overwrite warning at Language is shown; otherwise the
        // plain save message at Language + 2 is used. For example, English with no copy reads
        // index 3.
        if (SavePlayData == 1)
        {
            SaveGameChuuiObjText.text = SaveGameChuuiText[Language];
        }
        else
        {
            SaveGameChuuiObjText.text = SaveGameChuuiText[Language + 2];
        }



        DelGameChuuiObjText.text = DelGameChuuiText[Language];
        LoadGameChuuiObjText.text = LoadGameChuuiText[Language];
    }


    /// <summary>
    /// Only scale marks the chosen color button, and the effect changes only when the value differs
    /// from OldColor.
    /// </summary>
    public void PushColorButton(int a)
    {
        Color = a;
        for (int i = 0; i < ColorButton.Length; i++)
        {
            ColorButton[i].transform.localScale = new Vector3(1, 1, 1);
        }
        ColorButton[a].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

        if (Color != OldColor)
        {
            SetColorChange(a);
        }
    }

    /// <summary>
    /// Example: a = 3 enables the effect with LUTTexture[2]; a = 0 only disables it and leaves the
    /// last texture assigned.
    /// </summary>
    void SetColorChange(int a)
    {
        if (a == 0)
        {
            ImageCamera.GetComponent<AmplifyColorEffect>().enabled = false;
        }
        else
        {
            ImageCamera.GetComponent<AmplifyColorEffect>().enabled = true;
            LinkAmplifyColorEffect.LutTexture = LUTTexture[a-1];
        }
        OldColor = Color;
        PlayerPrefs.SetInt("Color", Color);
    }


    /// <summary>
    /// Start-time variant of PushKaizouButton, without the click sound. Options scale the
    /// first-seen size: 0 is full size, 1 two thirds, 2 half and 3 one third. Other indexes are
    /// highlighted but change nothing.
    /// </summary>
    public void StarKaizouButton(int a)
    {
        Kaizou = a;
        for (int i = 0; i < KaizouButton.Length; i++)
        {
            KaizouButton[i].transform.localScale = new Vector3(1, 1, 1);
			KaizouButton[i].GetComponent<Image>().color = ButtonOff;
        }
        KaizouButton[a].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		KaizouButton[a].GetComponent<Image>().color = ButtonOn;

        if (Kaizou != OldKaizou)
        {
            if (a == 0)
            {
                SetScreenChange(1.0f);
            }
            else if (a == 1)
            {
                float ScreenRate = 2.0f / 3.0f;
                SetScreenChange(ScreenRate);
            }
            else if (a == 2)
            {
                float ScreenRate = 1.0f / 2.0f;
                SetScreenChange(ScreenRate);
            }
            else if (a == 3)
            {
                float ScreenRate = 1.0f / 3.0f;
                SetScreenChange(ScreenRate);
            }
        }
    }

    /// <summary>
    /// UI handler: on a change it plays the click sound and applies the same scale factors as
    /// StarKaizouButton.
    /// </summary>
    public void PushKaizouButton(int a)
    {
        Kaizou = a;
        for (int i = 0; i < KaizouButton.Length; i++)
        {
            KaizouButton[i].transform.localScale = new Vector3(1, 1, 1);
			KaizouButton[i].GetComponent<Image>().color = ButtonOff;
        }
        KaizouButton[a].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		KaizouButton[a].GetComponent<Image>().color = ButtonOn;

        if (Kaizou != OldKaizou)
        {
            PlaySound(0, 1.0f);
            if (a == 0)
            {
                SetScreenChange(1.0f);
            }
            else if (a == 1)
            {
                float ScreenRate = 2.0f / 3.0f;
                SetScreenChange(ScreenRate);
            }
            else if (a == 2)
            {
                float ScreenRate = 1.0f / 2.0f;
                SetScreenChange(ScreenRate);
            }
            else if (a == 3)
            {
                float ScreenRate = 1.0f / 3.0f;
                SetScreenChange(ScreenRate);
            }
        }
    }

    /// <summary>
    /// Scales the first-seen size and truncates: 1080x1920 at 2/3 becomes 720x1280, and at 1/3
    /// becomes 360x640. It requests fullscreen at 60 Hz, stores the option and refreshes the height
    /// label a frame later.
    /// </summary>
    void SetScreenChange(float screenRate)
    {
        int DispWidth = (int)(OriWidth * screenRate);
        int DispHeight = (int)(OriHeight * screenRate);

        Screen.SetResolution(DispWidth, DispHeight, true, 60);
        OldKaizou = Kaizou;
        PlayerPrefs.SetInt("Kaizou", Kaizou);
        StartCoroutine(CoKaizouButton());
    }

    void GetKaizou()
    {
        StartCoroutine(CoKaizouButton());
    }

    /// <summary>
    /// Waits one frame before reading Screen.height, so the label is read after the requested
    /// resolution has been applied.
    /// </summary>
    IEnumerator CoKaizouButton()
    {
        yield return 0;
        int ScreenHeightNum = Screen.height;
        HeightText.text = "Height : " + ScreenHeightNum;
    }


    /// <summary>
    /// Opens settings. The save-copy panel appears only once a game has been started (FirstTime not
    /// 0).
    /// </summary>
    public void PushSetteiButton()
    {
        PlaySound(0, 1.0f);
        StartMenuObj.SetActive(false);
        SetteiMenuObj.SetActive(true);
        if (FirstTime == 0)
        {
            PlayDataSaveObj.SetActive(false);
        }
        else
        {
            PlayDataSaveObj.SetActive(true);
        }
    }

    /// <summary>
    /// Returning from settings re-checks SavePlayData, because PushDebugSave may have set it while
    /// the menu was open.
    /// </summary>
    public void PushSetteiModoruButton()
    {
        PlaySound(0, 1.0f);
        StartMenuObj.SetActive(true);
        SetteiMenuObj.SetActive(false);
        if (SavePlayData == 0)
        {
            LoadButtonObj.SetActive(false);
        }
        else
        {
            LoadButtonObj.SetActive(true);
        }
    }


    /// <summary>
    /// a = 1 is new game, -1 is load from the copy and any other value is continue; the choice is
    /// stored under ResetData. New game warns only when earlier play exists, while load always
    /// warns. The main buttons are then swapped for the start and back buttons.
    /// </summary>
    public void PushGameStart(int a)
    {
        PlaySound(0, 1.0f);

        isStart = true;

        if (a == 1)
        {
            PlayerPrefs.SetInt("ResetData", 1);
            if (FirstTime != 0)
            {
                NewGameChuuiObj.SetActive(true);
            }
        }
        else if (a == -1)
        {
            PlayerPrefs.SetInt("ResetData", -1);
            LoadGameChuuiObj.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("ResetData", 0);
        }

        ButtonSet.SetActive(false);
        StartButtonObj.SetActive(true);
        ModoruButtonObj.SetActive(true);
        QuitButtonObj.SetActive(false);
        SetteiButtonObj.SetActive(false);
    }

    /// <summary>
    /// Marks a game as started in both the main and Bak keys before loading the Starter scene, so
    /// the next title visit offers continue.
    /// </summary>
    public void PushLoadButton()
    {
        PlaySound(1, 1.0f);
        PlayerPrefs.SetInt("FirstTime", 1);
        PlayerPrefs.SetInt("FirstTimeBak", 1);
        SceneManager.LoadScene("Starter");
    }


    void SetQuit()
    {
        QuitCoroutine = StartCoroutine(SetQuitAgain());
    }

    /// <summary>
    /// Fades the quit image in over the first second, holds it until two seconds and fades it out
    /// by three; at 2.5 s, for example, alpha is 0.5. At exactly 2.0 s no branch matches and alpha
    /// stays at 1. Pressing Escape during the fade releases the ad and quits.
    /// </summary>
    IEnumerator SetQuitAgain()
    {
        isQuit = true;
        float FadeTimer = 0f;
        float FadeCount = 0f;
        Color nowColor = new Color(1f, 1f, 1f, 0f);
        OuitImageObj.SetActive(true);
        OuitImageObj.GetComponent<Image>().color = nowColor;


        while (FadeTimer < 3f)
        {
            yield return 0;

            FadeTimer += Time.deltaTime;

            if (FadeTimer < 1.0f)
            {
                FadeCount = FadeTimer;
            }

            if (FadeTimer >= 1.0f && FadeTimer < 2.0f)
            {
                FadeCount = 1.0f;
            }

            if (FadeTimer > 2.0f)
            {
                FadeCount = 3.0f - FadeTimer;
            }

            // Clamps the last frame, where the timer can pass 3 and would give a negative alpha.
            if (FadeCount < 0)
            {
                FadeCount = 0.0f;
            }

            nowColor.a = FadeCount;
            OuitImageObj.GetComponent<Image>().color = nowColor;

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                QuitNativeAd();
                Application.Quit();
            }
        }
        OuitImageObj.SetActive(false);
        isQuit = false;
    }

    /// <summary>
    /// Hides settings behind the delete confirmation, which PushDelOkButton or PushDelCancelButton
    /// then closes.
    /// </summary>
    public void SetDellAll()
    {
        PlaySound(0, 1.0f);
        SetteiMenuObj.SetActive(false);
        DelOKPanelObj.SetActive(true);
    }

    public void PushDelOkButton()
    {
        PlaySound(0, 1.0f);
        PlayerPrefs.Save();
        // Erases every PlayerPrefs key, settings included, before quitting.
        PlayerPrefs.DeleteAll();
        QuitNativeAd();
        Application.Quit();
    }

    public void PushDelCancelButton()
    {
        PlaySound(0, 1.0f);
        SetteiMenuObj.SetActive(true);
        DelOKPanelObj.SetActive(false);
    }


    /// <summary>
    /// Opens the save confirmation; PushDebugSave confirms it and PushSaveCancelButton backs out.
    /// </summary>
    public void PushSaveButton()
    {
        PlaySound(0, 1.0f);
        SetteiMenuObj.SetActive(false);
        SaveOKPanelObj.SetActive(true);
    }

    public void PushSaveCancelButton()
    {
        PlaySound(0, 1.0f);
        SetteiMenuObj.SetActive(true);
        SaveOKPanelObj.SetActive(false);
    }


    //*************セーブ**************
    public void PushDebugSave()
    {
        // Copies the current progress into a separate set of Debug-prefixed keys: first the flag,
        // box item and item entries by index, then the tap, hint and time counters.
        PlaySound(0, 1.0f);

        // All reads go into the buffers before any writes; a key missing from storage is copied as
        // 0.
        for (int i = 0; i < (DebugNazoFlag.Length); i++)
        {
            DebugNazoFlag[i] = PlayerPrefs.GetInt("NazoFlag" + i, 0);
        }

        for (int i = 0; i < (DebugBoxItemNum.Length); i++)
        {
            DebugBoxItemNum[i] = PlayerPrefs.GetInt("BoxItemNum" + i, 0);
        }

        for (int i = 0; i < (DebugItemNum.Length); i++)
        {
            DebugItemNum[i] = PlayerPrefs.GetInt("ItemNum" + i, 0);
        }

        for (int i = 0; i < (DebugNazoFlag.Length); i++)
        {
            PlayerPrefs.SetInt("DebugNazoFlag" + i, DebugNazoFlag[i]);
        }

        for (int i = 0; i < (DebugBoxItemNum.Length); i++)
        {
            PlayerPrefs.SetInt("DebugBoxItemNum" + i, DebugBoxItemNum[i]);
        }

        for (int i = 0; i < (DebugItemNum.Length); i++)
        {
            PlayerPrefs.SetInt("DebugItemNum" + i, DebugItemNum[i]);
        }


        // Each counter is read from the main key, falling back to Bak when that reads 0, and the
        // copy is written to both a main and a Bak key.
        int DebugTapCount = 0;
        DebugTapCount = PlayerPrefs.GetInt("TapCount", 0);
        if (DebugTapCount == 0)
        {
            DebugTapCount = PlayerPrefs.GetInt("TapCountBak", 0);
        }

        PlayerPrefs.SetInt("DebugTapCount", DebugTapCount);
        PlayerPrefs.SetInt("DebugTapCountBak", DebugTapCount);


        int DebugHintCount = 0;
        DebugHintCount = PlayerPrefs.GetInt("HintCount", 0);
        if (DebugHintCount == 0)
        {
            DebugHintCount = PlayerPrefs.GetInt("HintCountBak", 0);
        }

        PlayerPrefs.SetInt("DebugHintCount", DebugHintCount);
        PlayerPrefs.SetInt("DebugHintCountBak", DebugHintCount);


        float DebugTimeCount = 0f;
        DebugTimeCount = PlayerPrefs.GetFloat("TimeCount", 0);
        if (DebugTimeCount == 0f)
        {
            DebugTimeCount = PlayerPrefs.GetFloat("TimeCountBak", 0);
        }

        PlayerPrefs.SetFloat("DebugTimeCount", DebugTimeCount);
        PlayerPrefs.SetFloat("DebugTimeCountBak", DebugTimeCount);

        // Marking the copy makes the load button appear on return from settings and switches the
        // warning to the overwrite text.
        SavePlayData = 1;
        PlayerPrefs.SetInt("SavePlayData", 1);
        PlayerPrefs.SetInt("SavePlayDataBak", 1);

        if (SavePlayData == 1)
        {
            SaveGameChuuiObjText.text = SaveGameChuuiText[Language];
        }
        else
        {
            SaveGameChuuiObjText.text = SaveGameChuuiText[Language + 2];
        }

        SetteiMenuObj.SetActive(true);
        SaveOKPanelObj.SetActive(false);
    }


    //*************ロード**************
    public void PushDebugLoad()
    {
        // Loading the copy goes through the same path as the load choice, including its overwrite
        // warning.
        PushGameStart(-1);
    }





    /// <summary>
    /// Backs out of a start choice: the main button set returns and both warnings are hidden.
    /// </summary>
    public void PushModoruButton()
    {
        PlaySound(0, 1.0f);
        StartButtonObj.SetActive(false);
        ModoruButtonObj.SetActive(false);

        ButtonSet.SetActive(true);
        QuitButtonObj.SetActive(true);
        SetteiButtonObj.SetActive(true);
        NewGameChuuiObj.SetActive(false);
        LoadGameChuuiObj.SetActive(false);

        isStart = true;
    }



    /// <summary>
    /// Escape path: does the same as PushQuitButton, but without the sound.
    /// </summary>
    public void PushQuitEscButton()
    {
        QuitMenuObj.SetActive(true);
        StartMenuObj.SetActive(false);
    }



    public void PushQuitButton()
    {
        PlaySound(0, 1.0f);
        QuitMenuObj.SetActive(true);
        StartMenuObj.SetActive(false);
    }

    public void PushQuitMenuCansel()
    {
        PlaySound(0, 1.0f);
        QuitMenuObj.SetActive(false);
        StartMenuObj.SetActive(true);
    }


    /// <summary>
    /// Releases the native ad before quitting, as every quit path in this class does.
    /// </summary>
    public void PushQuitMenuOK()
    {
        PlaySound(0, 1.0f);
        QuitNativeAd();
        Application.Quit();
    }


    /// <summary>
    /// a indexes AudioClipSound, and an AudioSource is needed on this object.
    /// </summary>
    public void PlaySound(int a, float vol)
    {
        GetComponent<AudioSource>().PlayOneShot(AudioClipSound[a], vol);
    }




    /// <summary>
    /// Opens a store page in the browser; on WebGL the address is cleared first.
    /// </summary>
    public void PushApButton()
    {
        string url = "https://play.google.com/store/apps/developer?id=NORMENIA+SOFT";

        if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            url = "";
        }
        Application.OpenURL(url);
    }


    /// <summary>
    /// Finds the ad object by name, prepares it and starts it one second later; the object must
    /// exist in the scene.
    /// </summary>
    IEnumerator CoPlayNativeAd()
    {
        GameObject AdfuriNativeObj = GameObject.Find("AdfuriNative");
        AdfurikunSampleC LinkAdfurikunSampleC = AdfuriNativeObj.GetComponent<AdfurikunSampleC>();

        LinkAdfurikunSampleC.SetSet();
        yield return new WaitForSeconds(1.0f);
        LinkAdfurikunSampleC.SetPlay();
    }


    /// <summary>
    /// Hides the close button and the native ad.
    /// </summary>
    public void ColseNativeAd()
    {
        CloseNativeButtonObj.SetActive(false);

        GameObject AdfuriNativeObj = GameObject.Find("AdfuriNative");
        AdfurikunSampleC LinkAdfurikunSampleC = AdfuriNativeObj.GetComponent<AdfurikunSampleC>();
        LinkAdfurikunSampleC.SetHide();
    }


    /// <summary>
    /// Disposes the native ad; it is called before each Application.Quit in this class.
    /// </summary>
    public void QuitNativeAd()
    {
        GameObject AdfuriNativeObj = GameObject.Find("AdfuriNative");
        AdfurikunSampleC LinkAdfurikunSampleC = AdfuriNativeObj.GetComponent<AdfurikunSampleC>();
        LinkAdfurikunSampleC.Setdispose();
    }



}
