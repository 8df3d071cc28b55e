/*
 * Runs the game's puzzle panels and dial locks, reading each slot's state either from an int
 * counter or from the digit in the shown sprite's name. A press advances the slot and swaps its
 * sprite; a correct code then changes room, reveals objects or starts a short coroutine.
 * LinkGuiManager.isMove works as a shared input lock: opening a panel or overlay sets it false,
 * and closing or solving sets it true, so most openers return early while it is false. Panel
 * openers return without opening when a given NazoFlag entry is 1, and otherwise reset their
 * counters first. The sound helpers at the end wrap LinkSoundScript.PlaySound with fixed clip
 * indexes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PuzzleScript : MonoBehaviour
{
    public GuiManager LinkGuiManager;
    public ItemBox LinkItemBox;
    public ChangeRoom LinkChangeRoom;
    public SoundScript LinkSoundScript;

    public GameObject PuzzleObj;
    /// <summary>
    /// Indexed by the same number the panel methods take: 0 is the Iwa panel, 1 Box, 2 Cave, 3 Star
    /// and 4 Sleep, as the OK handlers' SetActive(false) calls show.
    /// </summary>
    public GameObject[] PanelObj;

    /// <summary>
    /// The Takarabako, BookKey and TK dial methods parse the current sprite's name as its digit, so
    /// each sprite must be named with the integer equal to its index in the matching sprite array,
    /// which needs ten entries.
    /// </summary>
    public Image[] TakarabakoDialImage;
    public Button[] TakarabakoDialButton;
    public Sprite[] TakarabakoDialSprite;

    public Image[] HashiraDialImage;
    /// <summary>
    /// Mirror of HashiraDialImage; both show the same sprite, but only the first array is read when
    /// checking the code.
    /// </summary>
    public Image[] HashiraDialImage2;
    public Button[] HashiraDialButton;
    public Sprite[] HashiraDialSprite;
    public GameObject HashiraDialObj;

    /// <summary>
    /// Each entry's sprite name holds its state, and the state must parse as an int that indexes
    /// KabeButtonSprite.
    /// </summary>
    public Image[] KabeButtonObj;
    public Sprite[] KabeButtonSprite;

    /// <summary>
    /// Sprite name "1" counts as a lit apple; the number lit also selects the item box icon from
    /// LinkItemBox.AppleItemSprite.
    /// </summary>
    public Image[] AppleButtonImage;
    public Sprite[] AppleButtonSprite;

    public GameObject JyurokuButtonObj;

    public GameObject BookKeyObj;
    public Image[] BookKeyDialImage;
    public Sprite[] BookKeyDialSprite;

    public GameObject TKObj;
    public Image[] TKDialImage;
    public Sprite[] TKlSprite;

    public GameObject TokeiHintObj;

    /// <summary>
    /// Each Iwa slot has its own sprite array, picked by slot index in PushIwaButton. All slots
    /// wrap at IwaSpriteA.Length, so every array needs at least that many entries.
    /// </summary>
    public GameObject[] IwaButton;
    public GameObject[] IwaImage;
    public Sprite[] IwaSpriteA;
    public Sprite[] IwaSpriteB;
    public Sprite[] IwaSpriteC;
    public Sprite[] IwaSpriteD;
    public Sprite[] IwaSpriteE;
    public Sprite[] IwaSpriteF;
    public Sprite[] IwaSpriteG;
    public Sprite[] IwaSpriteH;
    public Sprite[] IwaSpriteI;
    public Sprite[] IwaSpriteJ;
    /// <summary>
    /// Current state per Iwa slot and the index into that slot's sprite array; 0 means its overlay
    /// image is hidden.
    /// </summary>
    public int[] Iwa;

    public GameObject[] BoxButton;
    public GameObject[] BoxImage;
    public Sprite[] BoxSpriteA;
    public Sprite[] BoxSpriteB;
    public Sprite[] BoxSpriteC;
    public Sprite[] BoxSpriteD;
    public int[] Box;

    public GameObject[] CaveButton;
    public GameObject[] CaveImage;
    public Sprite[] CaveSpriteA;
    public Sprite[] CaveSpriteB;
    public Sprite[] CaveSpriteC;
    public int[] Cave;

    /// <summary>
    /// Holds the id of each star press, in order, in slots 0–5; StarNum counts how many presses are
    /// recorded.
    /// </summary>
    public int[] StarButton;
    public GameObject[] StarButtonObj;
    public int StarNum;

    public GameObject[] SleepButton;
    public GameObject[] SleepImage;
    public Sprite[] SleepSpriteA;
    public Sprite[] SleepSpriteB;
    public Sprite[] SleepSpriteC;
    public Sprite[] SleepSpriteD;
    public Sprite[] SleepSpriteE;
    public Sprite[] SleepSpriteF;
    public Sprite[] SleepSpriteG;
    public Sprite[] SleepSpriteH;
    public int[] Sleep;

    //==================================================================================
    void Start()
    {
    }

    //==================================================================================
    void Update()
    {
    }

    /// <summary>
    /// Opens the Iwa (0) or Sleep (4) panel; any other value does nothing. Unlike
    /// PushPanelOpenButton, it leaves isMove, sound and raycasts unchanged.
    /// </summary>
    public void OpenBoxPanel(int a)
    {
        if (a == 0)
        {
            // NazoFlag[18] is the entry PushIwaOKButton's room change targets, so a value of 1
            // keeps the panel from opening again.
            if (LinkChangeRoom.NazoFlag[18] == 1)
            {
                return;
            }

            // Every counter returns to 0 and every overlay is hidden, matching the rule in
            // PushIwaButton that state 0 means hidden. IwaImage must be at least as long as Iwa.
            for (int i = 0; i < Iwa.Length; i++)
            {
                Iwa[i] = 0;
                IwaImage[i].SetActive(false);
            }
            PanelObj[a].SetActive(true);
        }

        if (a == 4)
        {
            if (LinkChangeRoom.NazoFlag[27] == 1)
            {
                return;
            }

            // Same reset as the Iwa branch, for the Sleep slots.
            for (int i = 0; i < Sleep.Length; i++)
            {
                Sleep[i] = 0;
                SleepImage[i].SetActive(false);
            }
            PanelObj[a].SetActive(true);
        }
    }



    /// <summary>
    /// Hides every panel but leaves the isMove lock and image raycasts as they are, so callers must
    /// restore those if needed.
    /// </summary>
    public void ClosePuzzlePanel()
    {
        for (int i = 0; i < PanelObj.Length; i++)
        {
            PanelObj[i].SetActive(false);
        }
    }

    /// <summary>
    /// Opens panel a while input is unlocked. For 1–3 it first resets that puzzle; for any other
    /// index it only shows the panel. Example: a = 2 with NazoFlag[23] = 1 returns before anything
    /// is locked or shown.
    /// </summary>
    public void PushPanelOpenButton(int a)
    {
        if (LinkGuiManager.isMove == false)
        {
            return;
        }

        if (a == 1)
        {
            if (LinkChangeRoom.NazoFlag[20] == 1)
            {
                return;
            }

            // Each Box slot goes back to state 0, and its image shows index 0 of that slot's own
            // sprite array.
            for (int i = 0; i < Box.Length; i++)
            {
                Box[i] = 0;
                if (i == 0)
                {
                    BoxImage[i].GetComponent<Image>().sprite = BoxSpriteA[Box[i]];
                }
                else if (i == 1)
                {
                    BoxImage[i].GetComponent<Image>().sprite = BoxSpriteB[Box[i]];
                }
                else if (i == 2)
                {
                    BoxImage[i].GetComponent<Image>().sprite = BoxSpriteC[Box[i]];
                }
                else if (i == 3)
                {
                    BoxImage[i].GetComponent<Image>().sprite = BoxSpriteD[Box[i]];
                }
            }
        }

        if (a == 2)
        {
            if (LinkChangeRoom.NazoFlag[23] == 1)
            {
                return;
            }

            for (int i = 0; i < Cave.Length; i++)
            {
                Cave[i] = 0;
                if (i == 0)
                {
                    CaveImage[i].GetComponent<Image>().sprite = CaveSpriteA[Cave[i]];
                }
                else if (i == 1)
                {
                    CaveImage[i].GetComponent<Image>().sprite = CaveSpriteB[Cave[i]];
                }
                else if (i == 2)
                {
                    CaveImage[i].GetComponent<Image>().sprite = CaveSpriteC[Cave[i]];
                }
            }
        }

        if (a == 3)
        {
            if (LinkChangeRoom.NazoFlag[25] == 1)
            {
                return;
            }

            // Clears the recorded star sequence and hides the markers, so PushStarButton starts
            // again at slot 0.
            for (int i = 0; i < StarButton.Length; i++)
            {
                StarButton[i] = 0;
                StarButtonObj[i].SetActive(false);
            }
            StarNum = 0;
        }



        // Shared tail for every index: play the open sound, show the panel, lock input, then turn
        // off raycasts on the room's UI images so taps do not reach the room behind the panel.
        PushPuzzleOpenSound();
        PanelObj[a].SetActive(true);
        LinkGuiManager.isMove = false;
        SetImageRayCast(false);
    }

    /// <summary>
    /// Reverses PushPanelOpenButton's tail: hides the panel, unlocks input and turns raycasts back
    /// on.
    /// </summary>
    public void PushCloseButton(int a)
    {
        PushPuzzleCloseSound();
        PanelObj[a].SetActive(false);
        LinkGuiManager.isMove = true;
        SetImageRayCast(true);
    }

    /// <summary>
    /// Moves Sleep slot a to its next state and wraps at SleepSpriteA.Length for every slot; with
    /// two sprites a slot goes 0, 1, 0. It then updates the sprite from that slot's own array.
    /// </summary>
    public void PushSleepButton(int a)
    {
        PushPuzzleButtonSound();
        Sleep[a]++;
        if (Sleep[a] == SleepSpriteA.Length)
        {
            Sleep[a] = 0;
        }

        if (a == 0)
        {
            SleepImage[a].GetComponent<Image>().sprite = SleepSpriteA[Sleep[a]];
        }
        else if (a == 1)
        {
            SleepImage[a].GetComponent<Image>().sprite = SleepSpriteB[Sleep[a]];
        }
        else if (a == 2)
        {
            SleepImage[a].GetComponent<Image>().sprite = SleepSpriteC[Sleep[a]];
        }
        else if (a == 3)
        {
            SleepImage[a].GetComponent<Image>().sprite = SleepSpriteD[Sleep[a]];
        }
        else if (a == 4)
        {
            SleepImage[a].GetComponent<Image>().sprite = SleepSpriteE[Sleep[a]];
        }
        else if (a == 5)
        {
            SleepImage[a].GetComponent<Image>().sprite = SleepSpriteF[Sleep[a]];
        }
        else if (a == 6)
        {
            SleepImage[a].GetComponent<Image>().sprite = SleepSpriteG[Sleep[a]];
        }
        else if (a == 7)
        {
            SleepImage[a].GetComponent<Image>().sprite = SleepSpriteH[Sleep[a]];
        }

        // Refreshes visibility for all slots, not only slot a: state 0 hides the overlay and any
        // other state shows it.
        for (int i = 0; i < Sleep.Length; i++)
        {
            if (Sleep[i] == 0)
            {
                SleepImage[i].SetActive(false);
            }
            else
            {
                SleepImage[i].SetActive(true);
            }
        }
    }



    /// <summary>
    /// Checks the fixed pattern 0,0,1,1,0,0,1,1 over the eight slots. On a match it hides panel 4,
    /// sets RoomChangeNum to 1, changes to room 27 and unlocks input; otherwise it plays the fail
    /// sound and leaves the panel open.
    /// </summary>
    public void PushSleepOKButton()
    {
        if (Sleep[0] == 0 && Sleep[1] == 0 && Sleep[2] == 1 && Sleep[3] == 1 && Sleep[4] == 0 && Sleep[5] == 0 && Sleep[6] == 1 && Sleep[7] == 1)
        {
            PanelObj[4].SetActive(false);
            LinkChangeRoom.RoomChangeNum = 1;
            LinkChangeRoom.SetChangeRoom(27);
            LinkGuiManager.isMove = true;
            PushPuzzleOkOpenSound();
        }
        else
        {
            PushPuzzleOkSound();
        }
    }

    /// <summary>
    /// Shows children C and B of room object 16, waits 0.5 s, hides C again and changes to room 18
    /// with RoomChangeNum 1.
    /// </summary>
    IEnumerator CoSleepOpen()
    {
        LinkGuiManager.RoomObj[16].transform.Find("C").gameObject.SetActive(true);
        LinkGuiManager.RoomObj[16].transform.Find("B").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        LinkGuiManager.RoomObj[16].transform.Find("C").gameObject.SetActive(false);
        LinkChangeRoom.RoomChangeNum = 1;
        LinkChangeRoom.SetChangeRoom(18);

    }

    /// <summary>
    /// StarNum goes up before it is used, so presses 1–6 fill slots 0–5. The seventh press clears
    /// every slot, hides every marker and resets StarNum to 0 without recording its id. Example:
    /// after six presses, a seventh makes StarNum 7 and wipes the entry.
    /// </summary>
    public void PushStarButton(int a)
    {
        PushPuzzleButtonSound();
        StarNum++;
        if (StarNum < 7)
        {
            StarButton[StarNum - 1] = a;
            StarButtonObj[StarNum - 1].SetActive(true);
        }
        else
        {
            for (int i = 0; i < StarButton.Length; i++)
            {
                StarButton[i] = 0;
                StarButtonObj[i].SetActive(false);
            }
            StarNum = 0;
        }
    }

    public void PushStarOKButton()
    {
        // Exactly six recorded presses are needed, and a shorter entry fails before the sequence
        // is compared. The expected ids are 0,1,1,0,0,1; on success the panel closes, the room
        // changes to 25 and raycasts come back on.
        if (StarNum == 6)
        {
            if (StarButton[0] == 0 && StarButton[1] == 1 && StarButton[2] == 1 && StarButton[3] == 0 && StarButton[4] == 0 && StarButton[5] == 1)
            {
                PanelObj[3].SetActive(false);
                LinkChangeRoom.RoomChangeNum = 1;
                LinkChangeRoom.SetChangeRoom(25);
                LinkGuiManager.isMove = true;
                PushPuzzleOkOpenSound();
                SetImageRayCast(true);
            }
            else
            {
                PushPuzzleOkSound();
            }
        }
        else
        {
            PushPuzzleOkSound();
        }

    }

    /// <summary>
    /// Cycles Cave slot a and wraps at CaveSpriteA.Length for all three slots. The solution needs
    /// state 7, so that length must be at least 8.
    /// </summary>
    public void PushCaveButton(int a)
    {
        PushPuzzleButtonSound();
        Cave[a]++;
        if (Cave[a] == CaveSpriteA.Length)
        {
            Cave[a] = 0;
        }

        if (a == 0)
        {
            CaveImage[a].GetComponent<Image>().sprite = CaveSpriteA[Cave[a]];
        }
        else if (a == 1)
        {
            CaveImage[a].GetComponent<Image>().sprite = CaveSpriteB[Cave[a]];
        }
        else if (a == 2)
        {
            CaveImage[a].GetComponent<Image>().sprite = CaveSpriteC[Cave[a]];
        }
    }
    /// <summary>
    /// Solution is 5,4,7. On success panel 2 closes, the room changes to 23, input unlocks and
    /// raycasts come back on.
    /// </summary>
    public void PushCaveOKButton()
    {
        if (Cave[0] == 5 && Cave[1] == 4 && Cave[2] == 7)
        {
            PanelObj[2].SetActive(false);
            LinkChangeRoom.RoomChangeNum = 1;
            LinkChangeRoom.SetChangeRoom(23);
            LinkGuiManager.isMove = true;
            PushPuzzleOkOpenSound();
            SetImageRayCast(true);
        }
        else
        {
            PushPuzzleOkSound();
        }
    }

    /// <summary>
    /// Same cycling as the Cave slots over four Box slots, all wrapping at BoxSpriteA.Length.
    /// </summary>
    public void PushBoxButton(int a)
    {
        PushPuzzleButtonSound();
        Box[a]++;
        if (Box[a] == BoxSpriteA.Length)
        {
            Box[a] = 0;
        }

        if (a == 0)
        {
            BoxImage[a].GetComponent<Image>().sprite = BoxSpriteA[Box[a]];
        }
        else if (a == 1)
        {
            BoxImage[a].GetComponent<Image>().sprite = BoxSpriteB[Box[a]];
        }
        else if (a == 2)
        {
            BoxImage[a].GetComponent<Image>().sprite = BoxSpriteC[Box[a]];
        }
        else if (a == 3)
        {
            BoxImage[a].GetComponent<Image>().sprite = BoxSpriteD[Box[a]];
        }
    }
    /// <summary>
    /// Solution is 4,3,2,1. Success closes panel 1, changes to room 20 and restores input and
    /// raycasts.
    /// </summary>
    public void PushBoxOKButton()
    {
        if (Box[0] == 4 && Box[1] == 3 && Box[2] == 2 && Box[3] == 1)
        {
            PanelObj[1].SetActive(false);
            LinkChangeRoom.RoomChangeNum = 1;
            LinkChangeRoom.SetChangeRoom(20);
            LinkGuiManager.isMove = true;
            PushPuzzleOkOpenSound();
            SetImageRayCast(true);
        }
        else
        {
            PushPuzzleOkSound();
        }
    }

    /// <summary>
    /// Cycles one of ten Iwa slots, sets its sprite from that slot's array, then shows or hides
    /// every overlay by the rule that state 0 is hidden.
    /// </summary>
    public void PushIwaButton(int a)
    {
        PushPuzzleButtonSound();
        Iwa[a]++;
        if (Iwa[a] == IwaSpriteA.Length)
        {
            Iwa[a] = 0;
        }

        if (a == 0)
        {
            IwaImage[a].GetComponent<Image>().sprite = IwaSpriteA[Iwa[a]];
        }
        else if (a == 1)
        {
            IwaImage[a].GetComponent<Image>().sprite = IwaSpriteB[Iwa[a]];
        }
        else if (a == 2)
        {
            IwaImage[a].GetComponent<Image>().sprite = IwaSpriteC[Iwa[a]];
        }
        else if (a == 3)
        {
            IwaImage[a].GetComponent<Image>().sprite = IwaSpriteD[Iwa[a]];
        }
        else if (a == 4)
        {
            IwaImage[a].GetComponent<Image>().sprite = IwaSpriteE[Iwa[a]];
        }
        else if (a == 5)
        {
            IwaImage[a].GetComponent<Image>().sprite = IwaSpriteF[Iwa[a]];
        }
        else if (a == 6)
        {
            IwaImage[a].GetComponent<Image>().sprite = IwaSpriteG[Iwa[a]];
        }
        else if (a == 7)
        {
            IwaImage[a].GetComponent<Image>().sprite = IwaSpriteH[Iwa[a]];
        }
        else if (a == 8)
        {
            IwaImage[a].GetComponent<Image>().sprite = IwaSpriteI[Iwa[a]];
        }
        else if (a == 9)
        {
            IwaImage[a].GetComponent<Image>().sprite = IwaSpriteJ[Iwa[a]];
        }

        for (int i = 0; i < Iwa.Length; i++)
        {
            if (Iwa[i] == 0)
            {
                IwaImage[i].SetActive(false);
            }
            else
            {
                IwaImage[i].SetActive(true);
            }
        }
    }
    /// <summary>
    /// Solution is 1,0,0,1,1,0,0,1,1,0 across the ten slots. Success closes panel 0 and changes to
    /// room 18 with RoomChangeNum 1.
    /// </summary>
    public void PushIwaOKButton()
    {
        if (Iwa[0] == 1 && Iwa[1] == 0 && Iwa[2] == 0 && Iwa[3] == 1 && Iwa[4] == 1 && Iwa[5] == 0 && Iwa[6] == 0 && Iwa[7] == 1 && Iwa[8] == 1 && Iwa[9] == 0)
        {
            PanelObj[0].SetActive(false);
            LinkChangeRoom.RoomChangeNum = 1;
            LinkChangeRoom.SetChangeRoom(18);
            LinkGuiManager.isMove = true;
            PushPuzzleOkOpenSound();
        }
        else
        {
            PushPuzzleOkSound();
        }
    }

    /// <summary>
    /// Same sequence as CoSleepOpen: reveals C and B in room object 16, hides C after 0.5 s, then
    /// changes to room 18.
    /// </summary>
    IEnumerator CoIwaOpen()
    {
        LinkGuiManager.RoomObj[16].transform.Find("C").gameObject.SetActive(true);
        LinkGuiManager.RoomObj[16].transform.Find("B").gameObject.SetActive(true);

        yield return new WaitForSeconds(0.5f);
        LinkGuiManager.RoomObj[16].transform.Find("C").gameObject.SetActive(false);
        LinkChangeRoom.RoomChangeNum = 1;
        LinkChangeRoom.SetChangeRoom(18);

    }

    /// <summary>
    /// A three-digit dial with no OK button: every press checks the code straight away. The digit
    /// is read back from the sprite name, so int.Parse throws FormatException if a sprite is not
    /// named with a plain integer. It wraps 9 to 0.
    /// </summary>
    public void PushTakarabakoDialButton(int a)
    {
        if (LinkGuiManager.isMove == false)
        {
            return;
        }

        int Num = int.Parse(TakarabakoDialImage[a].sprite.name);
        Num++;
        if (Num > 9)
        {
            Num = 0;
        }
        TakarabakoDialImage[a].sprite = TakarabakoDialSprite[Num];

        // On 9-2-3 the three dial buttons are disabled, freezing the dial before the reveal
        // coroutine runs.
        if (TakarabakoDialImage[0].sprite.name == "9" && TakarabakoDialImage[1].sprite.name == "2" && TakarabakoDialImage[2].sprite.name == "3")
        {
            TakarabakoDialButton[0].enabled = false;
            TakarabakoDialButton[1].enabled = false;
            TakarabakoDialButton[2].enabled = false;
            StartCoroutine(CoPushTakarabakoDialButton());
        }
    }

    /// <summary>
    /// After a 0.5 s pause it reveals child C of room object 44 and the UI child named -17 in that
    /// room's UI.
    /// </summary>
    IEnumerator CoPushTakarabakoDialButton()
    {
        yield return new WaitForSeconds(0.5f);
        LinkGuiManager.RoomObj[44].transform.Find("C").gameObject.SetActive(true);
        LinkGuiManager.RoomUIObj[44].transform.Find("-17").gameObject.SetActive(true);
    }

    /// <summary>
    /// Four-slot dial that wraps at HashiraDialSprite.Length rather than a fixed 9. It updates both
    /// image arrays and checks the code 1-2-4-3 on every press.
    /// </summary>
    public void PushHashiraDialButton(int a)
    {
        if (LinkGuiManager.isMove == false)
        {
            return;
        }

        int Num = int.Parse(HashiraDialImage[a].sprite.name);
        Num++;
        if (Num > HashiraDialSprite.Length - 1)
        {
            Num = 0;
        }
        HashiraDialImage[a].sprite = HashiraDialSprite[Num];
        HashiraDialImage2[a].sprite = HashiraDialSprite[Num];

        if (HashiraDialImage[0].sprite.name == "1" && HashiraDialImage[1].sprite.name == "2" && HashiraDialImage[2].sprite.name == "4" && HashiraDialImage[3].sprite.name == "3")
        {
            HashiraDialButton[0].enabled = false;
            HashiraDialButton[1].enabled = false;
            HashiraDialButton[2].enabled = false;
            HashiraDialButton[3].enabled = false;
            StartCoroutine(CoPushHashiraDialButton());
        }
    }

    /// <summary>
    /// Reveals objects in rooms 46 and 7 and UI child -23 of room 46 after 0.5 s.
    /// </summary>
    IEnumerator CoPushHashiraDialButton()
    {
        yield return new WaitForSeconds(0.5f);
        LinkGuiManager.RoomObj[46].transform.Find("D").gameObject.SetActive(true);
        LinkGuiManager.RoomObj[7].transform.Find("L").gameObject.SetActive(true);     
        LinkGuiManager.RoomUIObj[46].transform.Find("-23").gameObject.SetActive(true);
    }


    /// <summary>
    /// Ten switches whose state is the sprite name. The pattern 0,1,1,0,1,1,0,0,1,0 is checked on
    /// every press, and a match disables every switch's Button before the reveal.
    /// </summary>
    public void PushKabeButtonButton(int a)
    {
        if (LinkGuiManager.isMove == false)
        {
            return;
        }

        int Num = int.Parse(KabeButtonObj[a].GetComponent<Image>().sprite.name);
        Num++;
        if (Num > KabeButtonSprite.Length - 1)
        {
            Num = 0;
        }
        KabeButtonObj[a].GetComponent<Image>().sprite = KabeButtonSprite[Num];

        if (KabeButtonObj[0].GetComponent<Image>().sprite.name == "0" && KabeButtonObj[1].GetComponent<Image>().sprite.name == "1" && KabeButtonObj[2].GetComponent<Image>().sprite.name == "1" && KabeButtonObj[3].GetComponent<Image>().sprite.name == "0" && KabeButtonObj[4].GetComponent<Image>().sprite.name == "1" && KabeButtonObj[5].GetComponent<Image>().sprite.name == "1" && KabeButtonObj[6].GetComponent<Image>().sprite.name == "0" && KabeButtonObj[7].GetComponent<Image>().sprite.name == "0" && KabeButtonObj[8].GetComponent<Image>().sprite.name == "1" && KabeButtonObj[9].GetComponent<Image>().sprite.name == "0")
        {
            for (int i = 0; i < KabeButtonObj.Length; i++)
            {
                KabeButtonObj[i].GetComponent<Button>().enabled = false;
            }
            StartCoroutine(CoPushKabeButtonButton());
        }
    }

    IEnumerator CoPushKabeButtonButton()
    {
        yield return new WaitForSeconds(0.5f);
        LinkGuiManager.RoomObj[47].transform.Find("B").gameObject.SetActive(true);       
        LinkGuiManager.RoomUIObj[47].transform.Find("-31").gameObject.SetActive(true);
    }


    /// <summary>
    /// Works only while input is unlocked and ItemFlag[22] is 1. It toggles apple a, keeps the lit
    /// count at six or fewer, shows that count on the apple item's icon in the item box, and checks
    /// the target pattern.
    /// </summary>
    public void PushAppleButton(int a)
    {
        if (LinkGuiManager.isMove == false)
        {
            return;
        }

        if (LinkItemBox.ItemFlag[22] != 1)
        {
            return;
        }

        int AppleCount = 0;

        int Num = int.Parse(AppleButtonImage[a].GetComponent<Image>().sprite.name);
        Num++;
        if (Num > AppleButtonSprite.Length - 1)
        {
            Num = 0;
        }
        AppleButtonImage[a].GetComponent<Image>().sprite = AppleButtonSprite[Num];

        for (int i = 0; i < AppleButtonImage.Length; i++)
        {
            if (AppleButtonImage[i].GetComponent<Image>().sprite.name =="1")
            {
                AppleCount++;
            }
        }

        // Caps the lit apples at six. Example: with six lit, pressing an unlit apple makes the
        // count 7, so that apple gets AppleButtonSprite[0] again and the count falls back to 6.
        if (AppleCount == 7)
        {
            AppleButtonImage[a].GetComponent<Image>().sprite = AppleButtonSprite[0];
            AppleCount--;
        }

        // Finds the item box slot that holds item 22. If none matches, DelNum stays 0 and slot 0's
        // icon is changed.
        int DelNum = 0;
        for (int i = 0; i < LinkItemBox.BoxItemNum.Length; i++)
        {
            if (LinkItemBox.BoxItemNum[i] == 22)
            {
                DelNum = i;
                break;
            }
        }    
        LinkItemBox.ItemBoxObj[DelNum].transform.Find("ItemImage").gameObject.GetComponent<Image>().sprite = LinkItemBox.AppleItemSprite[AppleCount];

        // Target lights apples 0,1,2,3,7 and 9, six in all, which equals the cap, so the pattern
        // is reachable. A match disables every apple button.
        if (AppleButtonImage[0].GetComponent<Image>().sprite.name == "1" && AppleButtonImage[1].GetComponent<Image>().sprite.name == "1" && AppleButtonImage[2].GetComponent<Image>().sprite.name == "1" && AppleButtonImage[3].GetComponent<Image>().sprite.name == "1" && AppleButtonImage[4].GetComponent<Image>().sprite.name == "0" && AppleButtonImage[5].GetComponent<Image>().sprite.name == "0" && AppleButtonImage[6].GetComponent<Image>().sprite.name == "0" && AppleButtonImage[7].GetComponent<Image>().sprite.name == "1" && AppleButtonImage[8].GetComponent<Image>().sprite.name == "0" && AppleButtonImage[9].GetComponent<Image>().sprite.name == "1" && AppleButtonImage[10].GetComponent<Image>().sprite.name == "0" && AppleButtonImage[11].GetComponent<Image>().sprite.name == "0")
        {
            for (int i = 0; i < AppleButtonImage.Length; i++)
            {
                AppleButtonImage[i].GetComponent<Button>().enabled = false;
            }
  
            StartCoroutine(CoPushAppleButton());
        }
    }

    /// <summary>
    /// Locks input for the whole sequence. It plays effect 6 at the position named 54, hides the
    /// apples, plays effect 7, removes item 22, then sets and saves NazoFlag[62]. About 2.0 s of
    /// waits run before the reveal and unlock.
    /// </summary>
    IEnumerator CoPushAppleButton()
    {
        LinkGuiManager.isMove = false;

        yield return new WaitForSeconds(0.5f);

        LinkChangeRoom.SetEff(LinkGuiManager.EffPosObj.transform.Find("54").gameObject, 6);

        yield return new WaitForSeconds(0.5f);

        for (int i = 0; i < AppleButtonImage.Length; i++)
        {
            AppleButtonImage[i].gameObject.SetActive(false);
        }

        yield return new WaitForSeconds(1.0f);
        LinkChangeRoom.SetEff(LinkGuiManager.EffPosObj.transform.Find("54").gameObject, 7);
        LinkItemBox.DelItemBox(22);

        LinkChangeRoom.NazoFlag[62] = 1;
        LinkChangeRoom.PlayerPrefsSetInt(62, 1);
        LinkGuiManager.RoomObj[54].transform.Find("B").gameObject.SetActive(true);     
        LinkGuiManager.RoomUIObj[54].transform.Find("-63").gameObject.SetActive(true);
        LinkGuiManager.isMove = true;
    }


    /// <summary>
    /// Shows an overlay and locks input until PushJyurokuButton hides it and unlocks.
    /// </summary>
    public void PushJyuroku()
    {
        if (LinkGuiManager.isMove == false)
        {
            return;
        }

        LinkGuiManager.isMove = false;
        JyurokuButtonObj.SetActive(true);
    }

    public void PushJyurokuButton()
    {
        JyurokuButtonObj.SetActive(false);
        LinkGuiManager.isMove = true;
    }

    /// <summary>
    /// Opens the book lock only while input is unlocked and child B of room object 19 is inactive.
    /// PushBookKeyOKButton activates that child, so the lock cannot reopen after it is solved.
    /// </summary>
    public void PushBookKeyButton()
    {
        if (LinkGuiManager.isMove == false)
        {
            return;
        }

        if (LinkGuiManager.RoomObj[19].transform.Find("B").gameObject.activeSelf == true)
        {
            return;
        }

        BookKeyObj.SetActive(true);
        LinkGuiManager.isMove = false;
    }
    public void PushBatuButton()
    {
        BookKeyObj.SetActive(false);
        LinkGuiManager.isMove = true;
    }

    /// <summary>
    /// Cycles dial a from 0 to 9, back to 0, with no lock check and no sound.
    /// </summary>
    public void PushBookKeyDialButton(int a)
    {
        int Num = int.Parse(BookKeyDialImage[a].sprite.name);
        Num++;
        if (Num > 9)
        {
            Num = 0;
        }
        BookKeyDialImage[a].sprite = BookKeyDialSprite[Num];
    }

    /// <summary>
    /// On 5-3-2 it closes the lock, unlocks input, reveals objects in rooms 19, 12 and 11, and sets
    /// NazoFlag[80] both in memory and through PlayerPrefsSetInt. A wrong code does nothing, with
    /// no fail sound.
    /// </summary>
    public void PushBookKeyOKButton()
    {
        if (BookKeyDialImage[0].sprite.name == "5" && BookKeyDialImage[1].sprite.name == "3" && BookKeyDialImage[2].sprite.name == "2")
        {
            BookKeyObj.SetActive(false);
            LinkGuiManager.isMove = true;
            LinkGuiManager.RoomObj[19].transform.Find("B").gameObject.SetActive(true);        
            LinkGuiManager.RoomObj[12].transform.Find("B").gameObject.SetActive(true);
            LinkGuiManager.RoomObj[11].transform.Find("D").gameObject.SetActive(true);
            LinkGuiManager.RoomUIObj[19].transform.Find("62").gameObject.SetActive(true);
            LinkChangeRoom.NazoFlag[80] = 1;
            LinkChangeRoom.PlayerPrefsSetInt(80, 1);
        }
    }

    public void PushTKBatuButton()
    {
        TKObj.SetActive(false);
        LinkGuiManager.isMove = true;
        PushPuzzleCloseSound();
    }
    /// <summary>
    /// Opens the TK lock unless input is locked or child B of room object 2 is already active.
    /// </summary>
    public void PushTKButton()
    {
        if (LinkGuiManager.isMove == false)
        {
            return;
        }

        if (LinkGuiManager.RoomObj[2].transform.Find("B").gameObject.activeSelf == true)
        {
            return;
        }

        TKObj.SetActive(true);
        LinkGuiManager.isMove = false;
        PushPuzzleOpenSound();
    }

    /// <summary>
    /// Cycles TK dial a through 0–9 and plays the button sound.
    /// </summary>
    public void PushTKDialButton(int a)
    {
        int Num = int.Parse(TKDialImage[a].sprite.name);
        Num++;
        if (Num > 9)
        {
            Num = 0;
        }
        TKDialImage[a].sprite = TKlSprite[Num];

        PushPuzzleButtonSound();
    }
    /// <summary>
    /// Code 4-1-5 closes the lock, unlocks input and changes to room 3; any other code plays the
    /// fail sound and leaves the lock open.
    /// </summary>
    public void PushTKOKButton()
    {
        if (TKDialImage[0].sprite.name == "4" && TKDialImage[1].sprite.name == "1" && TKDialImage[2].sprite.name == "5")
        {
            TKObj.SetActive(false);
            LinkGuiManager.isMove = true;
            LinkChangeRoom.SetChangeRoom(3);
            PushPuzzleOkOpenSound();
        }
        else
        {
            PushPuzzleOkSound();
        }
    }

    /// <summary>
    /// Same open and lock pattern as PushJyuroku, for the clock hint overlay.
    /// </summary>
    public void PushTokeiHint()
    {
        if (LinkGuiManager.isMove == false)
        {
            return;
        }

        LinkGuiManager.isMove = false;
        TokeiHintObj.SetActive(true);
    }

    public void PushTokeiHintButton()
    {
        TokeiHintObj.SetActive(false);
        LinkGuiManager.isMove = true;
    }


    /// <summary>
    /// Sets raycastTarget on every direct child that has an Image, within the UI root picked by
    /// NazoFlag[0]. Children without an Image, and deeper descendants, are left unchanged.
    /// </summary>
    public  void SetImageRayCast(bool a)
    {
        foreach (Transform child in LinkGuiManager.RoomUIObj[LinkChangeRoom.NazoFlag[0] ].transform)
        {
            if (child.gameObject.GetComponent<Image>())
            {
                child.gameObject.GetComponent<Image>().raycastTarget = a;
            }
        }
    }
    //================================================================
    public void PushPuzzleButtonSound()
    {
        // Each helper plays one fixed clip index at full volume unless stated otherwise. Clip 24
        // is the per-press click used by the dial and panel buttons.
        LinkSoundScript.PlaySound(24, 1.0f);
    }

    public void PushPuzzleOpenSound()
    {
        LinkSoundScript.PlaySound(13, 1.0f);
    }

    public void PushPuzzleCloseSound()
    {
        LinkSoundScript.PlaySound(19, 1.0f);
    }

    public void PushPuzzleOkSound()
    {
        LinkSoundScript.PlaySound(10, 1.0f);
    }
    public void PushPuzzleOkOpenSound()
    {
        LinkSoundScript.PlaySound(11, 1.0f);
    }

    /// <summary>
    /// Clip 16 is the same index that SleepBinSound plays.
    /// </summary>
    public void GachaCoinSound()
    {
        LinkSoundScript.PlaySound(16, 1.0f);
    }
    public void GachaKaitenSound()
    {
        // The only helper below full volume; Mon4Sound plays clip 14 at 1.0.
        LinkSoundScript.PlaySound(14, 0.5f);
    }
    public void GachaSound()
    {
        LinkSoundScript.PlaySound(15, 1.0f);
    }

    public void BreakeButaSound()
    {
        LinkSoundScript.PlaySound(17, 1.0f);
    }

    public void PushTenbinSound()
    {
        LinkSoundScript.PlaySound(5, 1.0f);
    }

    public void ThunderSound()
    {
        LinkSoundScript.PlaySound(7, 1.0f);
    }

    public void Mon1Sound()
    {
        LinkSoundScript.PlaySound(8, 1.0f);
    }
    public void Mon2Sound()
    {
        LinkSoundScript.PlaySound(9, 1.0f);
    }
    public void Mon3Sound()
    {
        LinkSoundScript.PlaySound(12, 1.0f);
    }
    public void Mon4Sound()
    {
        LinkSoundScript.PlaySound(14, 1.0f);
    }
    public void Mon5Sound()
    {
        // Same clip index and volume as GachaSound.
        LinkSoundScript.PlaySound(15, 1.0f);
    }

    public void SleepBinSound()
    {
        LinkSoundScript.PlaySound(16, 1.0f);
    }

    public void TaruSound()
    {
        LinkSoundScript.PlaySound(22, 1.0f);
    }

    public void AxSound()
    {
        LinkSoundScript.PlaySound(25, 1.0f);
    }

}
