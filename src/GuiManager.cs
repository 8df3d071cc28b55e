/*
 * Runs one scene of a room-based puzzle game: it tracks which room is shown, handles button
 * presses, checks and spends items, and plays the scripted animations for puzzle actions. Awake
 * builds two parallel arrays from the children of RoomSpriteObj and UIRootObj, so a child's
 * position in the hierarchy is its room number. A pressed button's name is parsed as an int. A
 * non-negative number shows that room, either at once or with a zoom animation, and saves it in
 * NazoFlag[0]. A negative number names an action: its item is spent through ChackUseItem, and then
 * an item pickup, an animation coroutine or LinkChangeRoom.SetChangeRoom runs. The shared isMove
 * flag gates input: each coroutine clears it while it animates and sets it again at the end. While
 * isTapStart is set, Update counts taps and elapsed time and writes both to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// 全体のマネージャスクリプト
public class GuiManager : MonoBehaviour {
    public int RoomNum = 1;
    /// <summary>
    /// True while the SetQuitAgain fade is running. Update will not start a second fade while it is
    /// set, and PushModoruButton treats a press made while it is set as the confirming second
    /// press.
    /// </summary>
    private bool isQuit;
    private Coroutine QuitCoroutine;
    public GameObject OuitImageObj;
    public GameObject[] RootRoomObj;
    public GameObject[] RootUIObj;
    public GameObject[] JikkenRoom;
    public GameObject[] JikkenUI;
    public GameObject UIRootObj;
    public GameObject TextUiObj;
    /// <summary>
    /// Input gate. PushButton, SetRoom and PushModoruButton return at once while it is false. It is
    /// cleared by the animation coroutines, by SetRoomZoom and by the full item box case, and set
    /// again when each of those finishes or when PushItemBoxFullButton is pressed.
    /// </summary>
    public bool isMove;
    public GameObject CanvasObj;
    public GameObject RoomSpriteObj;
    public GameObject PuzzleObj;
    /// <summary>
    /// Filled in Awake in sibling order, so RoomObj[n] and RoomUIObj[n] belong to the same room n.
    /// The loops index RoomUIObj up to RoomObj.Length, so UIRootObj needs at least as many children
    /// as RoomSpriteObj.
    /// </summary>
    public GameObject[] RoomObj;
    public GameObject[] RoomUIObj;

    public ChangeRoom LinkChangeRoom;
    public ColorChange LinkColorChange;
    public ItemBox LinkItemBox;
    public SoundScript LinkSoundScript;
    public PuzzleScript LinkPuzzleScript;
    public TextController LinkTextController;
    public EndPanelScript LinkEndPanelScript;
    public HintScript LinkHintScript;
    public GameObject EffPosObj;
    public GameObject ItemBoxFulObj;
    public GameObject ImageCamera;
    public Texture[] LUTTexture;
    public Texture LUTNight;
    public GameObject WarpEffObj;
    public GameObject ModelRootObj;
    public Camera CanvasCamera;
    /// <summary>
    /// Layers hit by the raycast in CoSetRoomZoom, which finds the world point the zoom grows from.
    /// </summary>
    public LayerMask CanvasMask;

    public GameObject FrontCanvasObj;
    public GameObject TestObj;
    /// <summary>
    /// Set to true by UseItemSound, CoCheckPenPenSound and CoOpenLastDoor. This class never resets
    /// it.
    /// </summary>
    public bool isSoundUseItem;

    public GameObject EndImageObj;
    public GameObject EndFalsObjA;
    public GameObject EndFalsObjB;
    public GameObject EndFalsObjC;
    public GameObject EndImageBGObj;
    public GameObject EndReturnMenu;
    /// <summary>
    /// Set only by CoOpenLastDoor, when the ending sequence starts.
    /// </summary>
    public bool isEnding;
    public int TapCount;
    /// <summary>
    /// Enables tap counting and the play timer in Update. CoTextControllEnd turns it on, and
    /// CoOpenLastDoor turns it off.
    /// </summary>
    public bool isTapStart;
    public UnityEngine.UI.Text TapText;
    public float TimeCount;
    public UnityEngine.UI.Text TimeText;
    public bool isDebug;
    /// <summary>
    /// Starts at -1 so that the first SetTimeText call always saves, because sec is always in
    /// 0..59.
    /// </summary>
    public int OldSec = -1;
    public GameObject DebugObj;
    public AudioSource BGMAudioSource;
    /// <summary>
    /// Read from PlayerPrefs in Start. With the value 0, the BGM plays in Start and is unmuted
    /// again on every accepted PushButton.
    /// </summary>
    public int PlayBGM;
    public int Language;

    // ---------------------------------------
    // 初期処理群
    // ---------------------------------------
    private void Awake() {
        // 色
        int color = PlayerPrefs.GetInt("Color", 0);
        // 0 turns the colour effect off, and n > 0 uses LUTTexture[n-1], as on the title.
        ImageCamera.GetComponent<AmplifyColorEffect>().enabled = color != 0;
        // The stored Color value must be between 0 and LUTTexture.Length. For example, a value of
        // 2 selects LUTTexture[1].
        if (color != 0) { ImageCamera.GetComponent<AmplifyColorEffect>().LutTexture = LUTTexture[color - 1]; }

        // The arrays are sized from the child counts, so adding or reordering children under these
        // roots changes every room number used by button names, NazoFlag[0] and the fixed RoomObj
        // indexes below.
        RoomObj = new GameObject[RoomSpriteObj.transform.childCount];
        RoomUIObj = new GameObject[UIRootObj.transform.childCount];

        // foreach over a Transform visits children in sibling order, so i becomes the room number.
        int i = 0;
        foreach (Transform child in RoomSpriteObj.transform) {
            RoomObj[i] = child.gameObject;
            i++;
        }
        i = 0;
        foreach (Transform child in UIRootObj.transform) {
            RoomUIObj[i] = child.gameObject;
            i++;
        }
        // All puzzles start hidden. SetStartRoom and SetRoom later turn on only the child whose
        // name matches the current room number.
        foreach (Transform child in PuzzleObj.transform) {
            child.gameObject.SetActive(false);
        }

        // ルームのリセット
        ResetRoom(RoomSpriteObj);
    }


    // スタート処理
    void Start() {

        // Both keys default to 0 when missing.
        PlayBGM = PlayerPrefs.GetInt("PlayBGM", 0);
        Language = PlayerPrefs.GetInt("Language", 0);
        if (PlayBGM == 0) {
            BGMAudioSource.Play();
        }
        // Makes the Waku frame images transparent before play begins.
        SetStart(0);
    }

    // ---------------------------------------
    // 毎フレーム
    // ---------------------------------------
    void Update() {

        #region
        // GetKey stays true on every frame the key is held. The isQuit check stops a new fade from
        // starting on each of those frames.
        if (Input.GetKey(KeyCode.Escape) && !isQuit) {
            SetQuit();
        }
        #endregion

        // Counting runs only between CoTextControllEnd and CoOpenLastDoor.
        if (isTapStart) {
            // Each release of the primary mouse button adds one tap.
            if (Input.GetMouseButtonUp(0)) {
                SetTapCount(1);
            }
            // TimeCount builds up the real time of each frame, in seconds.
            TimeCount += Time.deltaTime;
            SetTimeText(TimeCount);
        }
    }

    // 時間表記
    public void SetTimeText(float t) {
        // Splits the seconds into parts. For example, t = 3725.4 gives hour 1, t2 = 125.4, min 2
        // and sec 5.
        int hour = (int)(t / 3600);
        float t2 = t % 3600;
        int min = (int)(t2 / 60);
        int sec = (int)(t2 % 60);
        // Saves only when the whole-second value changes, so PlayerPrefs is written about once a
        // second instead of on every frame. Both keys hold the same value.
        if (OldSec != sec) {
            PlayerPrefs.SetFloat("TimeCount", TimeCount);
            PlayerPrefs.SetFloat("TimeCountBak", TimeCount);
            if (isDebug) {
            }
            OldSec = sec;
        }
    }

    // タップ数
    public void SetTapCount(int a) {
        // Adds a to the running count and writes the new total to both keys on every call.
        TapCount += a;
        PlayerPrefs.SetInt("TapCount", TapCount);
        PlayerPrefs.SetInt("TapCountBak", TapCount);
    }

    // 「ヒント」ボタンを押した時
    public void PushHintButton() {
        LinkHintScript.PushHintButton();
    }
    
    // 「もどる」ボタンを押した時
    public void PushModoruButton() {
        // Ignored while an animation holds isMove false.
        if (!isMove) { return; }
        LinkSoundScript.PlaySound(0, 1.0f);
        // The first press shows the three-second quit prompt. A second press while the prompt is
        // showing loads the "Inter" scene.
        if (!isQuit) {
            SetQuit();
        } else {
            SceneManager.LoadScene("Inter");
        }
    }
    // 「メーカーロゴ」を押した時
    public void SetReturnTitle() {
        SceneManager.LoadScene("Inter");
    }

    public void SetStart(int a) {
        // Makes the images transparent instead of deactivating them, so their GameObjects stay
        // active.
        WakuKeshi(UIRootObj, "Waku");
        WakuKeshi(EffPosObj, "Waku");
    }

    public void StartOpenPuzzle() {
        // Called when a zoom ends. Rooms 16 and 27 each open their own box panel right away
        // (panels 0 and 4).
        if (LinkChangeRoom.NazoFlag[0] == 16) { LinkPuzzleScript.OpenBoxPanel(0); }
        if (LinkChangeRoom.NazoFlag[0] == 27) { LinkPuzzleScript.OpenBoxPanel(4); }
    }

    // スタート部屋の設定
    public void SetStartRoom() {
        // Rebuilds the view from the saved room in NazoFlag[0], which must be a valid index into
        // RoomObj. Every room and UI is hidden, and then only that room's pair is shown.
        for (int i = 0; i < RoomObj.Length; i++) {
            RoomObj[i].SetActive(false);
            RoomUIObj[i].SetActive(false);

        }
        RoomObj[(LinkChangeRoom.NazoFlag[0])].SetActive(true);
        RoomUIObj[(LinkChangeRoom.NazoFlag[0])].SetActive(true);
        // The whole room UI stays hidden until CoTextControllEnd turns it back on.
        UIRootObj.SetActive(false);
        ChildFalse(EffPosObj);

        // Effects and puzzles are found by the room number used as a child name. For example,
        // NazoFlag[0] = 12 looks for a child named "12".
        string starttxt = LinkChangeRoom.NazoFlag[0].ToString();
        if (EffPosObj.transform.Find(starttxt) != null) {
            EffPosObj.transform.Find(starttxt).gameObject.SetActive(true);
            LinkChangeRoom.SetEff(EffPosObj.transform.Find(starttxt).gameObject, 0);
        }

        if (LinkPuzzleScript.PuzzleObj.transform.Find(starttxt) != null) {
            LinkPuzzleScript.PuzzleObj.transform.Find(starttxt).gameObject.SetActive(true);
        }
    }

    // 指定したオブジェクト以下の子オブジェクトをオフにする
    void ChildFalse(GameObject go) {
        // Deactivates only the direct children. Deeper descendants keep their own active state.
        foreach (Transform child in go.transform) {
            child.gameObject.SetActive(false);
        }
    }

    // 指定したオブジェクトのWakuを非表示にする
    void WakuKeshi(GameObject go, string name) {
        // Walks the whole tree depth-first and makes each Image whose sprite is named "Waku" fully
        // transparent.
        foreach (Transform child in go.transform) {
            if (child.gameObject.GetComponent<UnityEngine.UI.Image>() != null) {
                if (child.gameObject.GetComponent<UnityEngine.UI.Image>().sprite.name == "Waku") {
                    child.gameObject.GetComponent<UnityEngine.UI.Image>().color = new Color(1, 1, 1, 0);
                }
            }
            if (child.childCount > 0) {
                WakuKeshi(child.gameObject, name);
            }
        }
    }

    /// <summary>
    /// Walks the whole tree. Each child that has an Image is turned on when it is named "A" and off
    /// otherwise. Children without an Image keep their state but are still searched.
    /// </summary>
    void ResetRoom(GameObject go) {
        foreach (Transform child in go.transform) {
            if (child.gameObject.GetComponent<UnityEngine.UI.Image>() != null) {
                if (child.gameObject.name == "A") {
                    child.gameObject.SetActive(true);
                } else {
                    child.gameObject.SetActive(false);
                }

            }
            if (child.childCount > 0) {
                ResetRoom(child.gameObject);
            }

        }
    }

    /// <summary>
    /// SetRoom repeats the isMove check, so the BGM is unmuted only when the press is accepted.
    /// </summary>
    public void PushButton(GameObject go) {
        if (!isMove) { return; }
        SetRoom(go);

        if (PlayBGM == 0) {
            BGMAudioSource.mute = false;
        }
    }
    
    // 部屋の設定
    public void SetRoom(GameObject go) {
        if (!isMove) { return; }
        // The button's name carries the command. For example, "7" shows room 7 and "-5" runs
        // action 5. A name that is not a number throws a FormatException.
        int num = int.Parse(go.name);
        // Reset to 1 on every press. ChackUseItem may then set it to 2, 3 or 4 for the Z0 group.
        LinkChangeRoom.RoomChangeNum = 1;

        if (num >= 0) { // ちょっと調べる場合

            // Clears the effects, sounds and puzzle of the previous room before anything of the
            // new room is shown.
            ChildFalse(EffPosObj);
            LinkSoundScript.EffFals();
            ChildFalse(LinkPuzzleScript.PuzzleObj);
            // Must run before NazoFlag[0] is overwritten below, because ChangeSibling reads it as
            // the room being left.
            ChangeSibling(go, num);

            if (LinkPuzzleScript.PuzzleObj.transform.Find(go.name) != null) {
                LinkPuzzleScript.PuzzleObj.transform.Find(go.name).gameObject.SetActive(true);
            }

            // Saves the new room under both keys. SetStartRoom reads NazoFlag[0] to rebuild this
            // view.
            LinkChangeRoom.NazoFlag[0] = num;
            PlayerPrefs.SetInt("NazoFlag" + 0, LinkChangeRoom.NazoFlag[0]);
            PlayerPrefs.SetInt("NazoFlagBak" + 0, LinkChangeRoom.NazoFlag[0]);


            // For a Zoom target, every room sprite stays active, so the old room stays visible
            // under the growing new one. Only the UIs are hidden. CoSetRoomZoom hides the other
            // rooms once the animation ends.
            if (go.tag == "Zoom") {
                KakudaiSound();

                for (int i = 0; i < RoomObj.Length; i++) {
                    RoomUIObj[i].SetActive(false);
                }
                SetRoomZoom(RoomObj[num], RoomUIObj[num], go);
            } else {
                // A plain move swaps the rooms at once and closes any open puzzle panel. Room 16
                // then reopens box panel 0.
                IdouSound();


                for (int i = 0; i < RoomObj.Length; i++) {
                    RoomObj[i].SetActive(false);
                    RoomUIObj[i].SetActive(false);
                }
                RoomObj[num].SetActive(true);
                RoomUIObj[num].SetActive(true);

                LinkPuzzleScript.ClosePuzzlePanel();
                if (num == 16) { LinkPuzzleScript.OpenBoxPanel(0); }

            }

            // Shows the effect child whose name matches the room, if there is one, and starts its
            // effect 0.
            if (EffPosObj.transform.Find(go.name) != null) {
                EffPosObj.transform.Find(go.name).gameObject.SetActive(true);
                LinkChangeRoom.SetEff(EffPosObj.transform.Find(go.name).gameObject, 0);

            }
        } else {

            // Turns the action back into a positive number. For example, "-13" becomes 13.
            int num2 = num * (-1);
            // ChackUseItem returns true when the action needs no item, or when it has just spent
            // the item the action needs. When it returns false, nothing else happens.
            if (ChackUseItem(num2)) {

                // If CheckGetItem reports that this action gives an item, the pickup goes ahead
                // only when CheckItemBoxEmpty is true. Otherwise the full-box panel is shown and
                // input stays locked until PushItemBoxFullButton.
                if (LinkItemBox.CheckGetItem(num2)) {
                    if (LinkItemBox.CheckItemBoxEmpty()) {
                        LinkChangeRoom.SetChangeRoom(num2);
                        LinkItemBox.StartGetItem(num2);
                    } else {
                        ItemBoxFulObj.SetActive(true);
                        isMove = false;
                    }
                } else {
                    // These action numbers play an animation coroutine that finishes with
                    // SetChangeRoom(num2). Every other number changes the room at once.
                    if (num2 == 2) {
                        StartCoroutine(CoDragonEff(num2));
                    } else if (num2 == 5) {
                        StartCoroutine(CoStoneGolemsEff(num2));
                    } else if (num2 == 6) {
                        StartCoroutine(CoKinokoEff(num2));
                    } else if (num2 == 9) {
                        StartCoroutine(CoRhinoEff(num2));
                    } else if (num2 == 13) {
                        StartCoroutine(CoTaru(num2));
                    } else if (num2 == 16) {
                        StartCoroutine(CoSkeletonEff(num2));
                    }else if (num2 == 22) {
                        StartCoroutine(CoCaveMonEff(num2));

                    } else if (num2 == 29) {
                        StartCoroutine(CoDraEff(num2));

                    } else {
                        LinkChangeRoom.SetChangeRoom(num2);
                    }
                }
            }

        }
    }


    // ドラひよこ
    IEnumerator CoDraEff(int num) {
        // Locks input for the whole sequence. pp is the action number as text, for example "29",
        // and names the effect child under EffPosObj.
        isMove = false;
        string pp = string.Empty + num;
        LinkPuzzleScript.SleepBinSound();
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "1", 8, 3f, 0.6f);
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "0", 7, 2f, 0.6f);
        // RoomObj[26] is a fixed room number, so this depends on the hierarchy order set up in
        // Awake.
        RoomObj[26].transform.Find("SeaDrago Toon Baby").gameObject.GetComponent<MonsterControll>().Yarare();
        yield return new WaitForSeconds(0.5f);
        LinkPuzzleScript.PushTenbinSound();
        yield return new WaitForSeconds(1f);
        // SetChangeRoom runs about 1.5 seconds after the hit effects start.
        LinkChangeRoom.SetChangeRoom(num);
        isMove = true;
    }


    IEnumerator CoCaveMonEff(int num) {
        // Plays the hit and then the death animation 0.1 seconds later. The room changes after
        // about 2.6 seconds in total.
        isMove = false;
        string pp = string.Empty + num;
        LinkPuzzleScript.AxSound();
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "0", 6, 3f, 0.6f);
        RoomObj[17].transform.Find("monster1Animsweapon").gameObject.GetComponent<MonsterControll>().Yarare();
        yield return new WaitForSeconds(0.1f);
        RoomObj[17].transform.Find("monster1Animsweapon").gameObject.GetComponent<MonsterControll>().Die();
        yield return new WaitForSeconds(1f);
        LinkPuzzleScript.Mon5Sound();
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "0", 1, 2f, 0.6f);
        yield return new WaitForSeconds(1.5f);
        LinkChangeRoom.SetChangeRoom(num);
        isMove = true;
    }

    IEnumerator CoSkeletonEff(int num) {
        // Starts two effects on the same effect child at once, with lengths 3 and 4, while the
        // skeleton dies. After 1 second the sound and effect 1 play, and the room changes 1.5
        // seconds after that.
        isMove = false;
        string pp = string.Empty + num;
        LinkPuzzleScript.ThunderSound();
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "0", 4, 3f, 0.6f);
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "0", 5, 4f, 0.6f);
        RoomObj[6].transform.Find("Skeleton@Skin").gameObject.GetComponent<MonsterControll>().Die();
        yield return new WaitForSeconds(1f);
        LinkPuzzleScript.Mon4Sound();
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "0", 1, 2f, 0.6f);
        yield return new WaitForSeconds(1.5f);
        LinkChangeRoom.SetChangeRoom(num);
        isMove = true;
    }
    IEnumerator CoTaru(int num) {
        // Breaks the object in room 13 and waits 1.5 seconds before changing the room.
        isMove = false;
        LinkPuzzleScript.TaruSound();
        RoomObj[13].transform.Find("TaruBreak").gameObject.GetComponent<MonsterControll>().Die();
        yield return new WaitForSeconds(1.5f);
        LinkChangeRoom.SetChangeRoom(num);
        isMove = true;
    }

    IEnumerator CoRhinoEff(int num) {
        // The longest sequence. It shows two objects, plays the eat animation, hides them, and
        // then runs idle, hit and death, with the room changing after 8 seconds in total
        // (0.5+2+0.5+1+1+1+0.5+1.5).
        isMove = false;
        string pp = string.Empty + num;
        RoomObj[7].transform.Find("Kinoko").gameObject.SetActive(true);
        RoomObj[7].transform.Find("B").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        RoomObj[7].transform.Find("Rhino_PBR").gameObject.GetComponent<MonsterControll>().Eat();
        yield return new WaitForSeconds(2);
        RoomObj[7].transform.Find("Kinoko").gameObject.SetActive(false);
        RoomObj[7].transform.Find("B").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        RoomObj[7].transform.Find("Rhino_PBR").gameObject.GetComponent<MonsterControll>().Idle();
        yield return new WaitForSeconds(1f);
        RoomObj[7].transform.Find("Rhino_PBR").gameObject.GetComponent<MonsterControll>().Yarare();
        yield return new WaitForSeconds(1f);
        LinkPuzzleScript.Mon3Sound();
        yield return new WaitForSeconds(1f);
        RoomObj[7].transform.Find("Rhino_PBR").gameObject.GetComponent<MonsterControll>().Die();
        yield return new WaitForSeconds(0.5f);
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "0", 1, 2f, 0.6f);
        yield return new WaitForSeconds(1.5f);
        LinkChangeRoom.SetChangeRoom(num);
        isMove = true;
    }

    IEnumerator CoKinokoEff(int num) {
        // Shows Bottle_B in room 3 for 2 seconds, then changes the room.
        isMove = false;
        RoomObj[3].transform.Find("Bottle_B").gameObject.SetActive(true);
        yield return new WaitForSeconds(2);
        RoomObj[3].transform.Find("Bottle_B").gameObject.SetActive(false);
        LinkChangeRoom.SetChangeRoom(num);
        isMove = true;

    }

    IEnumerator CoStoneGolemsEff(int num) {
        // Effects 2 and 3 start in the same frame as the golem's hit animation. The death follows
        // 1 second later, and the room changes after about 2.5 seconds.
        isMove = false;
        string pp = string.Empty + num;
        LinkPuzzleScript.ThunderSound();
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "0", 2, 2f, 0.6f);
        RoomObj[4].transform.Find("StoneGolem").gameObject.GetComponent<MonsterControll>().Yarare();
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "0", 3, 4f, 0.6f);

        yield return new WaitForSeconds(1f);
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "0", 1, 2f, 0.6f);
        RoomObj[4].transform.Find("StoneGolem").gameObject.GetComponent<MonsterControll>().Die();
        yield return new WaitForSeconds(0.5f);
        LinkPuzzleScript.Mon2Sound();
        yield return new WaitForSeconds(1);
        LinkChangeRoom.SetChangeRoom(num);
        isMove = true;
    }

    // ドラゴンの敵
    IEnumerator CoDragonEff(int num) {
        // Unlike the other sequences, this one drives a playerControl component instead of
        // MonsterControll.
        isMove = false;
        string pp = string.Empty + num;
        LinkPuzzleScript.PushTenbinSound();
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "0", 0, 4f, 0.4f);
        yield return new WaitForSeconds(1f);
        LinkChangeRoom.SetEffect(EffPosObj.transform.Find(pp).gameObject, "0", 1, 2f, 0.4f);
        RoomObj[1].transform.Find("DefaultDragon").gameObject.GetComponent<playerControl>().Die();
        yield return new WaitForSeconds(0.5f);
        LinkPuzzleScript.Mon1Sound();
        // The sound and the room change happen in the same frame, 1.5 seconds after the start.
        LinkChangeRoom.SetChangeRoom(num);
        isMove = true;
    }

    // チェスでクリアするエフェクト
    IEnumerator CoChessEff() {
        // Shows "C", then after 1 second plays effect 17 and shows "D", then changes the room with
        // the fixed number 114.
        isMove = false;
        RoomObj[18].transform.Find("C").gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        LinkChangeRoom.SetEff(EffPosObj.transform.Find("18").gameObject, 17);
        RoomObj[18].transform.Find("D").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        LinkChangeRoom.SetChangeRoom(114);
        isMove = true;

    }

    // ラスボスへ
    IEnumerator CoBossEff() {
        // A timed run of show and hide steps on room 64's children A, B, D, E and F, with effects
        // 14, 15 and 16 between them. F and G in room 17 are also turned on, and then the room
        // changes with 112.
        isMove = false;
        RoomObj[64].transform.Find("A").gameObject.SetActive(false);
        RoomObj[64].transform.Find("B").gameObject.SetActive(false);
        RoomObj[64].transform.Find("D").gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        LinkChangeRoom.SetEff(EffPosObj.transform.Find("64").gameObject, 14);
        yield return new WaitForSeconds(0.5f);
        RoomObj[64].transform.Find("A").gameObject.SetActive(true);
        RoomObj[64].transform.Find("B").gameObject.SetActive(true);
        RoomObj[64].transform.Find("D").gameObject.SetActive(false);
        LinkChangeRoom.SetEff(EffPosObj.transform.Find("64").gameObject, 15);
        yield return new WaitForSeconds(0.5f);
        RoomObj[64].transform.Find("A").gameObject.SetActive(false);
        RoomObj[64].transform.Find("B").gameObject.SetActive(false);
        RoomObj[64].transform.Find("E").gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        LinkChangeRoom.SetEff(EffPosObj.transform.Find("64").gameObject, 16);
        RoomObj[64].transform.Find("F").gameObject.SetActive(true);
        RoomObj[17].transform.Find("F").gameObject.SetActive(true);
        RoomObj[17].transform.Find("G").gameObject.SetActive(true);
        LinkChangeRoom.SetChangeRoom(112);
        isMove = true;
    }

    // 昼・夜
    IEnumerator CoNightEff() {
        isMove = false;
        // When NazoFlag[92] is 1, only effect 12 plays and input unlocks after 1 second. There is
        // no blend and no room change.
        if (LinkChangeRoom.NazoFlag[92] == 1) {
            LinkChangeRoom.SetEff(EffPosObj.transform.Find("64").gameObject, 12);
            yield return new WaitForSeconds(1f);
            isMove = true;
        } else {
            LinkChangeRoom.SetEff(EffPosObj.transform.Find("64").gameObject, 12);
            // Turns the colour effect on even when the Color preference turned it off in Awake,
            // and sets LUTNight as the blend target, starting at 0.
            ImageCamera.GetComponent<AmplifyColorEffect>().enabled = true;
            ImageCamera.GetComponent<AmplifyColorEffect>().LutBlendTexture = LUTNight;
            ImageCamera.GetComponent<AmplifyColorEffect>().BlendAmount = 0f;

            RoomObj[64].transform.Find("C").gameObject.SetActive(true);
            // Room 17's overlay appears at once, while room 64's overlay fades in together with
            // the LUT blend.
            RoomObj[17].transform.Find("C").gameObject.SetActive(true);
            Color cc = RoomObj[64].transform.Find("C").gameObject.GetComponent<UnityEngine.UI.Image>().color;
            cc.a = 0f;
            RoomObj[64].transform.Find("C").gameObject.GetComponent<UnityEngine.UI.Image>().color = cc;
            float Timer = 0f;
            // Blends over about one second of frame time. Timer is clamped to 1 so that neither
            // BlendAmount nor alpha goes past 1.
            while (Timer < 1f) {
                Timer += Time.deltaTime;
                if (Timer > 1f) { Timer = 1f; }
                ImageCamera.GetComponent<AmplifyColorEffect>().BlendAmount = Timer;
                cc.a = Timer;
                RoomObj[64].transform.Find("C").gameObject.GetComponent<UnityEngine.UI.Image>().color = cc;
                yield return null;
            }
            // Sets the final values exactly after the loop, then changes the room with 92.
            ImageCamera.GetComponent<AmplifyColorEffect>().BlendAmount = 1f;
            cc.a = 1f;
            RoomObj[64].transform.Find("C").gameObject.GetComponent<UnityEngine.UI.Image>().color = cc;
            LinkChangeRoom.SetChangeRoom(92);
            isMove = true;
        }
    }

    // こびとにかくして
    IEnumerator CoKobitoEff() {
        // Plays effect 9, changes the room with 86 after 0.5 seconds, plays effect 10 after
        // another 0.5 seconds, and unlocks input 2 seconds later, just before a second
        // SetChangeRoom(86).
        isMove = false;
        LinkChangeRoom.SetEff(EffPosObj.transform.Find("13").gameObject, 9);
        yield return new WaitForSeconds(0.5f);
        LinkChangeRoom.SetChangeRoom(86);
        yield return new WaitForSeconds(0.5f);
        LinkChangeRoom.SetEff(EffPosObj.transform.Find("13").gameObject, 10);
        yield return new WaitForSeconds(2f);
        isMove = true;
        LinkChangeRoom.SetChangeRoom(86);

    }


    // ミニチュアの壷を見つけるまで
    IEnumerator CoSetTuboOwan(int num) {
        // Shows "B" in room 52 and then waits for a click. Clicks are checked only after the
        // half-second wait, so only a later press dismisses it and changes the room.
        isMove = false;
        RoomObj[52].transform.Find("B").gameObject.SetActive(true);
        yield return new WaitForSeconds(.5f);
        while (!Input.GetMouseButtonDown(0)) { yield return null; }
        RoomObj[52].transform.Find("B").gameObject.SetActive(false);
        LinkChangeRoom.SetChangeRoom(num);
        LinkChangeRoom.SetEff(EffPosObj.transform.Find("52").gameObject, 0);
        isMove = true;
    }


    // 「もういっぱいですよ！」
    public void PushItemBoxFullButton() {
        // Closes the full item box panel and unlocks the input that SetRoom locked.
        ItemBoxFulObj.SetActive(false);
        isMove = true;
    }

    // ズーム部屋の入れ替え
    void ChangeSibling(GameObject go, int num) {
        // Runs only when zooming into room 8 or 20. The room being left is moved to the end of the
        // list, then the dial object is moved under RoomSpriteObj after it, then the new room
        // after that. Later UI siblings draw on top, so the order becomes old room, dial, new
        // room.
        if (go.tag == "Zoom") {
            if (num == 8 || num == 20) {
                int oldnum = LinkChangeRoom.NazoFlag[0];
                int nownum = num;

                GameObject targetobj = LinkPuzzleScript.HashiraDialObj;
                int targetobjindex = targetobj.transform.GetSiblingIndex();
                GameObject targetrootobj = targetobj.transform.parent.gameObject;

                RoomObj[oldnum].transform.SetAsLastSibling();
                targetobj.transform.SetParent(RoomSpriteObj.transform);
                targetobj.SetActive(true);
                targetobj.transform.SetAsLastSibling();
                RoomObj[nownum].transform.SetAsLastSibling();

                // The saved original parent and index let the coroutine put the dial back where it
                // was.
                StartCoroutine(CoChangeSibling(oldnum, nownum, targetobj, targetobjindex, targetrootobj));
            }
        }
    }

    IEnumerator CoChangeSibling(int currentroom, int nextroom, GameObject targetobj, int targetobjindex, GameObject targetrootobj) {
        // After 0.2 seconds, the room indexes are restored from their numbers. This depends on
        // RoomSpriteObj's children otherwise being in room-number order, as built in Awake.
        yield return new WaitForSeconds(0.2f);
        RoomObj[currentroom].transform.SetSiblingIndex(currentroom);
        RoomObj[nextroom].transform.SetSiblingIndex(nextroom);
        targetobj.transform.SetParent(targetrootobj.transform);
        targetobj.transform.SetSiblingIndex(targetobjindex);
        // Resets the dial's scale and local position and hides it, ready for the next time.
        targetobj.transform.localScale = new Vector3(1, 1, 1);
        targetobj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
        targetobj.SetActive(false);
    }


    // アイテムを持っているか調べ使用する
    bool ChackUseItem(int num) {
        // Starts as true, so any number not listed below needs no item.
        bool flag = true;

        // Each listed action needs one fixed ItemFlag slot set to 1 and spends it with DelItemBox.
        // For example, action 9 needs ItemFlag[3]. Actions 6, 9, 11 and 17 also play the use-item
        // sound.
        if (num == 2) {　// ハンマー
            flag = false;
            if (LinkItemBox.ItemFlag[1] == 1) {
                flag = true;
                LinkItemBox.DelItemBox(1);
            }
        }
        if (num == 5) {  // 時積の紙
            flag = false;
            if (LinkItemBox.ItemFlag[2] == 1) {
                flag = true;
                LinkItemBox.DelItemBox(2);
            }
        }
        if (num == 6) {  // モモンガ
            flag = false;
            if (LinkItemBox.ItemFlag[4] == 1) {
                flag = true;
                LinkItemBox.DelItemBox(4);
                UseItemSound();
            }
        }
        if (num == 9) {  // 勾玉
            flag = false;
            if (LinkItemBox.ItemFlag[3] == 1) {
                flag = true;
                LinkItemBox.DelItemBox(3);
                UseItemSound();
            }
        }
        if (num == 11) {　// ぬいぐるみ
            flag = false;
            if (LinkItemBox.ItemFlag[5] == 1) {
                flag = true;
                LinkItemBox.DelItemBox(5);
                UseItemSound();
            }
        }
        if (num == 13) {  // みにくい紙
            flag = false;
            if (LinkItemBox.ItemFlag[8] == 1) {
                flag = true;
                LinkItemBox.DelItemBox(8);
            }
        }
        if (num == 16) {  // 禁断の杖
            flag = false;
            if (LinkItemBox.ItemFlag[7] == 1) {
                flag = true;
                LinkItemBox.DelItemBox(7);
            }
        }
        if (num == 17) {  // あやしい瓶
            flag = false;
            if (LinkItemBox.ItemFlag[6] == 1) {
                flag = true;
                LinkItemBox.DelItemBox(6);
                UseItemSound();
            }
        }
        if (num == 22) {  // 鍵
            flag = false;
            if (LinkItemBox.ItemFlag[9] == 1) {
                flag = true;
                LinkItemBox.DelItemBox(9);
            }
        }
        if (num == 29) {  // ナントカの友
            flag = false;
            if (LinkItemBox.ItemFlag[14] == 1) {
                flag = true;
                LinkItemBox.DelItemBox(14);
            }
        }

        // The Z0 group is ChangeZ0 plus 0, 2, 4 or 6. For example, ChangeZ0 = 40 covers 40, 42, 44
        // and 46. The first item held among Z0Item0 to Z0Item3 is spent, and RoomChangeNum records
        // which one (1 to 4).
        if (num == LinkChangeRoom.ChangeZ0 ||
            num == LinkChangeRoom.ChangeZ0 + 2 ||
            num == LinkChangeRoom.ChangeZ0 + 4 ||
            num == LinkChangeRoom.ChangeZ0 + 6) { // ペンペン
            flag = false;
            if (LinkItemBox.ItemFlag[LinkChangeRoom.Z0Item0] == 1) {
                flag = true;
                // Each Z0 branch starts CoCheckPenPenSound before spending its item.
                StartCoroutine(CoCheckPenPenSound());
                LinkChangeRoom.RoomChangeNum = 1;
                LinkItemBox.DelItemBox(LinkChangeRoom.Z0Item0);

            } else if(LinkItemBox.ItemFlag[LinkChangeRoom.Z0Item1] == 1) {
                flag = true;
                StartCoroutine(CoCheckPenPenSound());
                LinkChangeRoom.RoomChangeNum = 2;
                LinkItemBox.DelItemBox(LinkChangeRoom.Z0Item1);

            } else if (LinkItemBox.ItemFlag[LinkChangeRoom.Z0Item2] == 1) {
                flag = true;
                StartCoroutine(CoCheckPenPenSound());
                LinkChangeRoom.RoomChangeNum = 3;
                LinkItemBox.DelItemBox(LinkChangeRoom.Z0Item2);
            } else if (LinkItemBox.ItemFlag[LinkChangeRoom.Z0Item3] == 1) {
                flag = true;
                StartCoroutine(CoCheckPenPenSound());
                LinkChangeRoom.RoomChangeNum = 4;
                LinkItemBox.DelItemBox(LinkChangeRoom.Z0Item3);
            }
        }

        // Action 41 needs ItemFlag[15] and starts the ending coroutine. Without that item, only a
        // key sound plays. A true result still lets SetRoom carry on with its pickup and
        // room-change handling for 41.
        if (num == 41) { // 鍵を持っているかどうか
            flag = false;
            if (LinkItemBox.ItemFlag[15] == 1) {
                flag = true;
                LinkItemBox.DelItemBox(15);
                StartCoroutine(CoOpenLastDoor());
            }
            if (!flag) {
                KeyKachaSound();
            }
        }

        return flag;
    }

    void SetRoomZoom(GameObject room, GameObject ui, GameObject go) {
        // Cleared before the coroutine starts, so input is locked from this frame on.
        isMove = false;
        StartCoroutine(CoSetRoomZoom(room, ui, go));
    }

    IEnumerator CoSetRoomZoom(GameObject room, GameObject ui, GameObject go) {

        int num = int.Parse(go.name);

        Vector3 WorldPos = Vector3.zero;

        RaycastHit hit;
        // Casts a ray from the click position, up to 100 units, against CanvasMask. On a miss,
        // WorldPos stays at the world origin, and the zoom grows from there.
        if (Physics.Raycast(CanvasCamera.ScreenPointToRay(Input.mousePosition), out hit, 100, CanvasMask)) {
            WorldPos = hit.point;
        }

        // The room and the puzzle container move under FrontCanvasObj for the animation so they
        // draw above the other rooms. The puzzle is made the last sibling so it draws over the
        // room.
        room.transform.SetParent(FrontCanvasObj.transform);
        room.transform.position = FrontCanvasObj.transform.position;
        room.transform.localScale = new Vector3(1, 1, 1);
        LinkPuzzleScript.PuzzleObj.transform.SetParent(FrontCanvasObj.transform);
        LinkPuzzleScript.PuzzleObj.transform.position = FrontCanvasObj.transform.position;
        LinkPuzzleScript.PuzzleObj.transform.localScale = new Vector3(1, 1, 1);
        LinkPuzzleScript.PuzzleObj.transform.SetAsLastSibling();


        room.SetActive(true);
        // Starts at zero width and height at the clicked point.
        room.transform.localScale = new Vector3(0, 0, 1);
        LinkPuzzleScript.PuzzleObj.transform.localScale = new Vector3(0, 0, 1);
        room.transform.position = WorldPos;
        LinkPuzzleScript.PuzzleObj.transform.position = WorldPos;
        float Timer = 0;
        float Timer2 = 0;

        Vector3 cpos = FrontCanvasObj.transform.position;

        // Timer2 grows by 20 each second and Timer grows by Timer2 times the frame time, so Timer
        // is about 10t². It reaches 1 after about 0.32 seconds, speeding up as it goes. Mathf.Lerp
        // clamps a last-frame overshoot to 1.
        while (Timer < 1) {
            Timer2 += Time.deltaTime * 20;
            Timer += Time.deltaTime * Timer2;
            Vector3 pos = room.transform.position;
            pos.x = Mathf.Lerp(WorldPos.x, cpos.x, Timer);
            pos.y = Mathf.Lerp(WorldPos.y, cpos.y, Timer);
            pos.z = Mathf.Lerp(WorldPos.z, cpos.z, Timer);

            room.transform.position = pos;
            LinkPuzzleScript.PuzzleObj.transform.position = pos;
            Vector3 sc = room.transform.localScale;
            sc.x = Mathf.Lerp(0, 1, Timer);
            sc.y = Mathf.Lerp(0, 1, Timer);
            sc.z = Mathf.Lerp(0, 1, Timer);
            room.transform.localScale = sc;
            LinkPuzzleScript.PuzzleObj.transform.localScale = sc;
            yield return null;
        }

        // Only after the animation are every other room and its UI hidden. The old room has stayed
        // visible behind the zoom until now.
        for (int i = 0; i < RoomObj.Length; i++) {
            if (i != num) {
                RoomObj[i].SetActive(false);
                RoomUIObj[i].SetActive(false);
            }
        }

        // Returns both objects to their normal parents at full scale and centred, then shows this
        // room's UI.
        room.transform.SetParent(RoomSpriteObj.transform);
        room.transform.position = CanvasObj.transform.position;
        room.transform.localScale = new Vector3(1, 1, 1);
        LinkPuzzleScript.PuzzleObj.transform.SetParent(CanvasObj.transform);
        LinkPuzzleScript.PuzzleObj.transform.position = CanvasObj.transform.position;
        LinkPuzzleScript.PuzzleObj.transform.localScale = new Vector3(1, 1, 1);
        ui.SetActive(true);
        isMove = true;
        // Reads NazoFlag[0], which SetRoom already set to this room.
        StartOpenPuzzle();
    }


    public void TextControllEnd() {
        StartCoroutine(CoTextControllEnd());
    }

    /// <summary>
    /// Hides the text UI, and after half a second shows the room UI, unlocks input and starts the
    /// tap and time counters.
    /// </summary>
    IEnumerator CoTextControllEnd() {
        TextUiObj.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        UIRootObj.SetActive(true);
        isMove = true;
        isTapStart = true;
    }

    public void TextControllGameEnd() {
        StartCoroutine(CoTextControllGameEnd());
    }

    /// <summary>
    /// Hides the text UI and opens the end panel after half a second.
    /// </summary>
    IEnumerator CoTextControllGameEnd() {
        TextUiObj.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        LinkEndPanelScript.OpenEndPanel();
    }


    // 「もどる」ボタン
    void SetQuit() {
        QuitCoroutine = StartCoroutine(SetQuitAgain());
    }

    /// <summary>
    /// The prompt's alpha rises from 0 to 1 during the first second, holds at 1 until the second
    /// second ends, then falls as 3 − Timer. For example, at Timer = 2.5 it is 0.5. It is kept at 0
    /// or above.
    /// </summary>
    IEnumerator SetQuitAgain() {
        isQuit = true;
        float Timer = 0;
        float color = 0;
        Color cc = new Color(1, 1, 1, 0);
        OuitImageObj.SetActive(true);
        OuitImageObj.GetComponent<UnityEngine.UI.Image>().color = cc;
        while (Timer < 3) {
            // Yields before checking Escape, so the key press that opened the prompt cannot also
            // confirm it in the same frame.
            yield return null;
            Timer += Time.deltaTime;
            if (Timer < 1) { color = Timer; }
            if (Timer >= 1 && Timer < 2) { color = 1; }
            if (Timer > 2) { color = 3 - Timer; }
            if (color < 0) { color = 0; }
            cc.a = color;
            OuitImageObj.GetComponent<UnityEngine.UI.Image>().color = cc;

            // A new Escape press during the prompt leaves for the "Inter" scene.
            if (Input.GetKeyDown(KeyCode.Escape)) {
                SceneManager.LoadScene("Inter");
            }
        }
        // After three seconds without a confirming press, the prompt hides and a new quit can
        // start.
        OuitImageObj.SetActive(false);
        isQuit = false;
    }

    // 「メーカーロゴ」ボタン
    public void SetBackHome() {
        SceneManager.LoadScene("Inter");
    }

    /// <summary>
    /// Plays sound 4 at full volume and sets isSoundUseItem.
    /// </summary>
    public void UseItemSound() {
        LinkSoundScript.PlaySound(4, 1.0f);
        isSoundUseItem = true;
    }

    public void IdouSound() {
        // Plays sound 18 at half volume.
        LinkSoundScript.PlaySound(18, 0.5f);
    }

    public void KakudaiSound() {
        LinkSoundScript.PlaySound(2, 1.0f);
    }

    public void KeyKachaSound() {
        LinkSoundScript.PlaySound(20, 1.0f);
    }

    public void OpenDoorSound() {
        LinkSoundScript.PlaySound(21, 1.0f);
    }

    // Z0部屋でペンペンできたかどうか調べる
    IEnumerator CoCheckPenPenSound() {
        // Z0Current names the room to check. It is read when the coroutine starts, which happens
        // inside ChackUseItem.
        int now = LinkChangeRoom.Z0Current;

        string ZName = "Z";
        string ZZName = "ZZ";
        string ZZZName = "ZZZ";
        string ZZZZName = "ZZZZ";

        string s0 = "0";
        string s1 = "1";
        string s2 = "2";
        string s3 = "3";

        isSoundUseItem = true;
        // Waits one frame, so the check sees changes SetRoom makes later in this frame, such as
        // the result of SetChangeRoom.
        yield return null;

        // When all four children Z0, ZZ1, ZZZ2 and ZZZZ3 are active in that room, effect 2 plays
        // on child "39" with a thunder sound. Otherwise only the use-item sound plays.
        if (RoomObj[now].transform.Find(ZName + s0).gameObject.activeSelf &&
           RoomObj[now].transform.Find(ZZName + s1).gameObject.activeSelf &&
           RoomObj[now].transform.Find(ZZZName + s2).gameObject.activeSelf &&
           RoomObj[now].transform.Find(ZZZZName + s3).gameObject.activeSelf) {
            LinkChangeRoom.SetEffect(EffPosObj.transform.Find("39").gameObject, "0", 2, 2f, 0.6f);
            LinkPuzzleScript.ThunderSound();
        } else {
            UseItemSound();
        }
    }

    // 最後の部屋を開ける
    IEnumerator CoOpenLastDoor() {
        isSoundUseItem = true;

        // Locks input, stops the tap and time counters, and marks the ending before anything is
        // shown.
        isMove = false;
        isTapStart = false;
        isEnding = true;
        yield return null;
        OpenDoorSound();
        // RoomUIObj[5] is hidden once the door sound starts.
        RoomUIObj[5].SetActive(false);
        yield return new WaitForSeconds(0.5f);
        EndImageObj.SetActive(true);
        float Timer = 0;
        Color c = new Color(1f, 1f, 1f, 0f);

        // Fades EndImageObj in over about one second of frame time.
        while (Timer < 1) {
            Timer += Time.deltaTime;
            c.a = Timer;
            EndImageObj.GetComponent<UnityEngine.UI.Image>().color = c;
            yield return null;
        }
        // The three EndFals objects are hidden while the end image covers the screen, and the
        // background is shown before the image fades out.
        EndFalsObjA.SetActive(false);
        EndFalsObjB.SetActive(false);
        EndFalsObjC.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        Timer = 0;
        EndImageBGObj.SetActive(true);

        while (Timer < 1) {
            Timer += Time.deltaTime;
            c.a = 1 - Timer;
            EndImageObj.GetComponent<UnityEngine.UI.Image>().color = c;
            yield return null;
        }
        EndImageObj.SetActive(false);
        // After the fade out, the text controller restarts and the text UI is shown again.
        LinkTextController.ChangeStart();
        TextUiObj.SetActive(true);
    }
}
