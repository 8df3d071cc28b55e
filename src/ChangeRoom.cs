/*
 * Restores puzzle progress from PlayerPrefs into a 200-slot int array on Start. It then re-applies
 * that progress to the scene by switching named children of LinkGuiManager's RoomObj and RoomUIObj
 * entries on or off. Start picks one of three load paths from the ResetData key, then calls
 * RoomChange so the rooms match the flags before the GuiManager start calls run. SetChangeRoom and
 * PlayerPrefsSetInt keep each NazoFlag slot, its NazoFlag key and its NazoFlagBak key in step, and
 * RoomChange re-applies every flag each time it is called. Several check methods test whether a
 * set of children is all active, and most then start a timed coroutine that clears
 * LinkGuiManager.isMove, swaps objects, writes flags and sets isMove back to true.
 */
using UnityEngine;
using System.Collections;

public class ChangeRoom : MonoBehaviour {

	/// <summary>
	/// Supplies the RoomObj and RoomUIObj arrays indexed by room number, the tap and time counters
	/// filled in Start, and the isMove switch that the coroutines clear and set.
	/// </summary>
	public GuiManager LinkGuiManager;
	public TextController LinkTextController;
	public ItemBox LinkItemBox;
	public SoundScript LinkSoundScript;
	public HintScript LinkHintScript;
	/// <summary>
	/// Puzzle state with one int per slot. Start replaces any inspector value with a fresh
	/// 200-element array, so valid indices are 0 to 199. Slot 0 holds a room index (CoWarpZone
	/// writes 13 there), most other slots are 0/1 flags, some use 2, and the ChangeZ0 placement
	/// slots hold 0 to 4.
	/// </summary>
	public int[] NazoFlag;
	/// <summary>
	/// Value SetChangeRoom stores into whichever slot it is given; with the default 1 it matches
	/// the ==1 tests in RoomChange.
	/// </summary>
	public int RoomChangeNum = 1;
	/// <summary>
	/// Position that SetEffect pulls effect positions toward.
	/// </summary>
	public GameObject CanvasCameraObj;
	/// <summary>
	/// First of eight consecutive slots that RoomChange and CheckPenPen read in pairs. With the
	/// default 31, slots 31, 33, 35 and 37 hold what sits in positions 0 to 3, and slots 32, 34, 36
	/// and 38 request taking it back. CheckPenPen sets slot ChangeZ0+8, which is 39, the slot
	/// RoomChange tests by literal number.
	/// </summary>
	public int ChangeZ0 = 31;
	/// <summary>
	/// Item numbers passed to LinkItemBox.SetItemReturn when a position is emptied. Z0Item1,
	/// Z0Item2 and Z0Item3 are used when the ZZ, ZZZ or ZZZZ child of that position is active, and
	/// Z0Item0 otherwise; all four positions share these values.
	/// </summary>
	public int Z0Item0 = 13;
	public int Z0Item1 = 10;
	public int Z0Item2 = 12;
	public int Z0Item3 = 11;
	/// <summary>
	/// Index into RoomObj and RoomUIObj of the room holding the ChangeZ0 positions; every ChangeZ0
	/// block in RoomChange and CheckPenPen reads it.
	/// </summary>
	public int Z0Current = 12;
	public int Z0Back = 10;

	/// <summary>
	/// Chooses how to fill NazoFlag and the counters from the ResetData key. A value of 1 wipes
	/// saved progress, -1 loads the Debug-prefixed keys into both live and backup keys, and any
	/// other value, including a missing key, loads normally. LinkGuiManager and LinkHintScript must
	/// be assigned before this runs.
	/// </summary>
	void Start () {
		// A new array starts all zero, so in the reset branch the in-memory flags already match
		// the zeros written to PlayerPrefs.
		NazoFlag = new int[200];
		int ResetFlag = PlayerPrefs.GetInt("ResetData",0);
		
		if(ResetFlag == 1){
			// Zeroes the live and backup key of every slot, NazoFlag0 to NazoFlag199, so a later
			// normal load also gets 0 through the backup fallback.
			for (int i = 0; i < NazoFlag.Length; i++) {
				PlayerPrefs.SetInt("NazoFlag"+i ,0);
				PlayerPrefs.SetInt("NazoFlagBak"+i ,0);
			}
			// The counter keys are zeroed here, but LinkGuiManager.TapCount, TimeCount and
			// LinkHintScript.HintCount are not assigned in this branch, so during this run they
			// keep whatever values those components hold.
			PlayerPrefs.SetInt("HintCount",0);
			PlayerPrefs.SetInt("HintCountBak",0);
			
			PlayerPrefs.SetInt("TapCount",0);
			PlayerPrefs.SetInt("TapCountBak",0);
			
			PlayerPrefs.SetFloat("TimeCount",0.0f);
			PlayerPrefs.SetFloat("TimeCountBak",0.0f);
			
			
		}else if(ResetFlag == -1){		
			// Copies each DebugNazoFlag slot into memory and into both saved keys, so a later
			// normal load reproduces the debug state. Unlike the normal path, these slots have no
			// backup fallback.
			for (int i = 0; i < NazoFlag.Length; i++) {
				NazoFlag[i] =PlayerPrefs.GetInt("DebugNazoFlag"+i,0);
				PlayerPrefs.SetInt("NazoFlag"+i ,NazoFlag[i]);
				PlayerPrefs.SetInt("NazoFlagBak"+i ,NazoFlag[i]);
			}	
			
			// Each counter reads its Debug key and, only when that gives 0, its Debug backup key;
			// the result is then written to both the live and the backup key.
			LinkGuiManager.TapCount = PlayerPrefs.GetInt("DebugTapCount", 0);
			if(LinkGuiManager.TapCount == 0){
				LinkGuiManager.TapCount = PlayerPrefs.GetInt("DebugTapCountBak", 0);
			}
			LinkHintScript.HintCount = PlayerPrefs.GetInt("DebugHintCount", 0);
			if(LinkHintScript.HintCount == 0){
				LinkHintScript.HintCount = PlayerPrefs.GetInt("DebugHintCountBak", 0);
			}
			LinkGuiManager.TimeCount = PlayerPrefs.GetFloat("DebugTimeCount", 0.0f);
			if(LinkGuiManager.TimeCount == 0.0f){
				LinkGuiManager.TimeCount = PlayerPrefs.GetFloat("DebugTimeCountBak", 0.0f);
			}
			
			PlayerPrefs.SetInt("HintCount",LinkHintScript.HintCount);
			PlayerPrefs.SetInt("HintCountBak",LinkHintScript.HintCount);
			
			PlayerPrefs.SetInt("TapCount",LinkGuiManager.TapCount);
			PlayerPrefs.SetInt("TapCountBak",LinkGuiManager.TapCount);
			
			PlayerPrefs.SetFloat("TimeCount",LinkGuiManager.TimeCount);
			PlayerPrefs.SetFloat("TimeCountBak",LinkGuiManager.TimeCount);

		
		}else{
			// A slot whose live key reads 0 falls back to its backup key; for example, NazoFlag5 =
			// 0 and NazoFlagBak5 = 1 loads 1. Because PlayerPrefsSetInt writes both keys, a slot
			// deliberately set to 0 also reads 0 from its backup.
			for (int i = 0; i < NazoFlag.Length; i++) {
				NazoFlag[i] =PlayerPrefs.GetInt("NazoFlag"+i,0);
				if(NazoFlag[i] == 0){
					NazoFlag[i] = PlayerPrefs.GetInt("NazoFlagBak"+i, 0);
				}
			}
			
			// The counters use the same rule: a live value of 0, or a missing key, falls back to
			// the backup key.
			LinkGuiManager.TapCount = PlayerPrefs.GetInt("TapCount", 0);
			if(LinkGuiManager.TapCount == 0){
				LinkGuiManager.TapCount = PlayerPrefs.GetInt("TapCountBak", 0);
			}
			LinkHintScript.HintCount = PlayerPrefs.GetInt("HintCount", 0);
			if(LinkHintScript.HintCount == 0){
				LinkHintScript.HintCount = PlayerPrefs.GetInt("HintCountBak", 0);
			}
			// TimeCount is a float, so the fallback happens only on an exact 0.0f; any nonzero
			// time in the live key is kept.
			LinkGuiManager.TimeCount = PlayerPrefs.GetFloat("TimeCount", 0.0f);
			if(LinkGuiManager.TimeCount == 0.0f){
				LinkGuiManager.TimeCount = PlayerPrefs.GetFloat("TimeCountBak", 0.0f);
			}
			
		}

		// RoomChange runs after flags and counters are loaded and before SetStartRoom and
		// StartOpenPuzzle, so the room children already reflect the saved flags when those calls
		// run.
		LinkGuiManager.SetTimeText(LinkGuiManager.TimeCount);
		RoomChange();
		LinkGuiManager.SetStartRoom();
		LinkGuiManager.StartOpenPuzzle();
	}

	void Update () {
	
	}

	/// <summary>
	/// Stores RoomChangeNum in slot no and saves it to both keys, then runs the whole RoomChange
	/// pass rather than only the block for no. An index outside 0 to 199 throws
	/// IndexOutOfRangeException before PlayerPrefs is touched.
	/// </summary>
	public void SetChangeRoom(int no){ 
		NazoFlag[no] = RoomChangeNum;
		PlayerPrefs.SetInt("NazoFlag"+no ,NazoFlag[no]);
		PlayerPrefs.SetInt("NazoFlagBak"+no ,NazoFlag[no]);
		RoomChange();
	}

	/// <summary>
	/// Applies every flag in ascending slot order, so when two blocks touch the same child the
	/// later one wins. With slots 3 and 4 both 1, RoomObj[1] child C is turned on by slot 3 and off
	/// again by slot 4. Most blocks act only when their slot is 1 and undo nothing when it is 0;
	/// slots 1 and 7 have explicit 0 branches. Each named child must exist, because Transform.Find
	/// returns null for a missing name and the .gameObject access then throws.
	/// </summary>
	void RoomChange(){
		
		if (NazoFlag[1]==0){
			LinkGuiManager.RoomObj[0].transform.Find("Item").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[0].transform.Find("A0").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[0].transform.Find("Attack").gameObject.SetActive(true);
		}
		// Slot 1 at 1 hides the three children that slot 1 at 0 shows, plus the RoomUIObj[0] child
		// -1. Values other than 0 and 1 leave all of them as they are.
		if (NazoFlag[1]==1){
			LinkGuiManager.RoomObj[0].transform.Find("Item").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[0].transform.Find("A0").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[0].transform.Find("Attack").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[0].transform.Find("-1").gameObject.SetActive(false);
		}

		// Slot 2 marks DefaultDragon in both RoomObj[0] and RoomObj[1] through playerControl and
		// swaps room 1's UI child -2 for 2. Slots 5, 9, 16 and 22 repeat this hide-minus,
		// show-plain pattern, though the shown name is not always the slot number (slot 16 shows
		// 14 and slot 22 shows 18).
		if(NazoFlag[2]==1){
			LinkGuiManager.RoomObj[0].transform.Find("DefaultDragon").gameObject.GetComponent<playerControl>().isDie = true;
			LinkGuiManager.RoomObj[1].transform.Find("DefaultDragon").gameObject.GetComponent<playerControl>().isDie = true;
			LinkGuiManager.RoomUIObj[1].transform.Find("-2").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[1].transform.Find("2").gameObject.SetActive(true);
		}


		if(NazoFlag[3]==1){
			LinkGuiManager.RoomObj[0].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[1].transform.Find("C").gameObject.SetActive(true);
			
			LinkGuiManager.RoomObj[2].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[2].transform.Find("Item").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[2].transform.Find("Elec").gameObject.SetActive(true);
			
			LinkGuiManager.RoomObj[2].transform.Find("C").gameObject.SetActive(true);
					
			LinkGuiManager.RoomUIObj[2].transform.Find("-4").gameObject.SetActive(true);
		}

		// Slot 4 turns off most of what slot 3 turns on in rooms 1 and 2 and swaps room 1's C for
		// B. It depends on running after the slot 3 block in the same pass.
		if(NazoFlag[4]==1){
			LinkGuiManager.RoomObj[1].transform.Find("C").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[1].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[2].transform.Find("Item").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[2].transform.Find("Elec").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[2].transform.Find("C").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[2].transform.Find("-4").gameObject.SetActive(false);

		}

		if(NazoFlag[5]==1){
			LinkGuiManager.RoomObj[4].transform.Find("StoneGolem").gameObject.GetComponent<MonsterControll>().isDie = true;
			LinkGuiManager.RoomUIObj[4].transform.Find("-5").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[4].transform.Find("5").gameObject.SetActive(true);
		}

		// Slot 6 hides the RoomUIObj[3] child -6 and shows -8, which the slot 8 block later hides
		// again.
		if(NazoFlag[6]==1){
			LinkGuiManager.RoomObj[3].transform.Find("D").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[3].transform.Find("-6").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[3].transform.Find("-8").gameObject.SetActive(true);
		}

		if(NazoFlag[7]==0){
			LinkGuiManager.RoomObj[3].transform.Find("C").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[3].transform.Find("Bottle").gameObject.SetActive(true);
		}

		// The -6 child is shown again only while slot 7 is 1 and slot 6 is still 0. Once slot 6 is
		// 1, its own block above has hidden it and this branch leaves it hidden.
		if(NazoFlag[7]==1){
			LinkGuiManager.RoomObj[3].transform.Find("C").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[3].transform.Find("Bottle").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[3].transform.Find("-7").gameObject.SetActive(false);
			if(NazoFlag[6]==0){
				LinkGuiManager.RoomUIObj[3].transform.Find("-6").gameObject.SetActive(true);
			}
		}

		if(NazoFlag[8]==1){
			LinkGuiManager.RoomObj[3].transform.Find("D").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[3].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[3].transform.Find("-8").gameObject.SetActive(false);
		}

		if(NazoFlag[9]==1){
			LinkGuiManager.RoomObj[7].transform.Find("Rhino_PBR").gameObject.GetComponent<MonsterControll>().isDie = true;
			LinkGuiManager.RoomUIObj[7].transform.Find("-9").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[7].transform.Find("9").gameObject.SetActive(true);
		}
		
		if(NazoFlag[10]==1){
			LinkGuiManager.RoomObj[2].transform.Find("D").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[2].transform.Find("-10").gameObject.SetActive(false);
		}

		// Slot 11 shows FireSmall and swaps -11 for -12; slot 12 hides both again, so with both
		// slots set the fire ends hidden.
		if(NazoFlag[11]==1){
			LinkGuiManager.RoomObj[8].transform.Find("FireSmall").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[8].transform.Find("-11").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[8].transform.Find("-12").gameObject.SetActive(true);
		}

		if(NazoFlag[12]==1){
			LinkGuiManager.RoomObj[8].transform.Find("FireSmall").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[8].transform.Find("-12").gameObject.SetActive(false);
		}

		// Slot 13 changes rooms 9, 11 and 13 and marks TaruBreak through MonsterControll; slot 14
		// then swaps the B children it turned on for C.
		if(NazoFlag[13]==1){
			
			LinkGuiManager.RoomObj[11].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[9].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[13].transform.Find("-13").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[13].transform.Find("-14").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[13].transform.Find("TaruBreak").gameObject.GetComponent<MonsterControll>().isDie = true;
		}

		if(NazoFlag[14]==1){
			LinkGuiManager.RoomObj[11].transform.Find("B").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[9].transform.Find("B").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[11].transform.Find("C").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[9].transform.Find("C").gameObject.SetActive(true);
			
			LinkGuiManager.RoomUIObj[13].transform.Find("-14").gameObject.SetActive(false);
			// Transform.Find accepts a slash-separated path, so this one call reaches KuroBin
			// under TaruBreak.
			LinkGuiManager.RoomObj[13].transform.Find("TaruBreak/KuroBin").gameObject.SetActive(false);
		}

		if(NazoFlag[15]==1){
			
			LinkGuiManager.RoomObj[4].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[5].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[5].transform.Find("-15").gameObject.SetActive(false);
		}

		if(NazoFlag[16]==1){
			LinkGuiManager.RoomObj[6].transform.Find("Skeleton@Skin").gameObject.GetComponent<MonsterControll>().isDie = true;
			LinkGuiManager.RoomUIObj[6].transform.Find("-16").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[6].transform.Find("14").gameObject.SetActive(true);
		}

		if(NazoFlag[17]==1){
			LinkGuiManager.RoomObj[14].transform.Find("A").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[14].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[14].transform.Find("-17").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[14].transform.Find("15").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[14].transform.Find("23").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[14].transform.Find("25").gameObject.SetActive(true);
		}

		// Slots 18/19, 20/21, 23/24, 25/26 and 27/28 follow the same pair pattern. The first slot
		// shows objects and a minus-named UI child; the second adds or replaces objects and hides
		// that same UI child.
		if(NazoFlag[18]==1){
			LinkGuiManager.RoomObj[16].transform.Find("D").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[16].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[16].transform.Find("-19").gameObject.SetActive(true);
		}

		if(NazoFlag[19]==1){
			LinkGuiManager.RoomObj[16].transform.Find("D").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[16].transform.Find("E").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[16].transform.Find("-19").gameObject.SetActive(false);
		}
		if(NazoFlag[20]==1){
			LinkGuiManager.RoomObj[21].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[11].transform.Find("D").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[21].transform.Find("-21").gameObject.SetActive(true);
		}
		if(NazoFlag[21]==1){
			LinkGuiManager.RoomObj[21].transform.Find("C").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[21].transform.Find("-21").gameObject.SetActive(false);
		}

		if(NazoFlag[22]==1){
			LinkGuiManager.RoomObj[17].transform.Find("monster1Animsweapon").gameObject.GetComponent<MonsterControll>().isDie = true;
			LinkGuiManager.RoomUIObj[17].transform.Find("-22").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[17].transform.Find("18").gameObject.SetActive(true);
		}

		if(NazoFlag[23]==1){
			LinkGuiManager.RoomObj[23].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[14].transform.Find("C").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[23].transform.Find("-24").gameObject.SetActive(true);

		}
		if(NazoFlag[24]==1){
			LinkGuiManager.RoomObj[23].transform.Find("C").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[14].transform.Find("D").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[23].transform.Find("-24").gameObject.SetActive(false);

		}
		if(NazoFlag[25]==1){
			LinkGuiManager.RoomObj[24].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[18].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[24].transform.Find("-26").gameObject.SetActive(true);
		}

		if(NazoFlag[26]==1){
			LinkGuiManager.RoomObj[24].transform.Find("C").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[24].transform.Find("-26").gameObject.SetActive(false);
		}
		if(NazoFlag[27]==1){
			LinkGuiManager.RoomObj[27].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[26].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[10].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[27].transform.Find("-28").gameObject.SetActive(true);

		}
		if(NazoFlag[28]==1){
			LinkGuiManager.RoomObj[27].transform.Find("C").gameObject.SetActive(true);
			LinkGuiManager.RoomObj[26].transform.Find("C").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[27].transform.Find("-28").gameObject.SetActive(false);
		}
		// Slot 29 swaps -29 for -30 in room 26, and slot 30 hides -30 again once D is shown.
		if(NazoFlag[29]==1){
			LinkGuiManager.RoomObj[26].transform.Find("SeaDrago Toon Baby").gameObject.GetComponent<MonsterControll>().isDie = true;
			LinkGuiManager.RoomUIObj[26].transform.Find("-29").gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[26].transform.Find("-30").gameObject.SetActive(true);
		}		

		if(NazoFlag[30]==1){
			LinkGuiManager.RoomObj[26].transform.Find("D").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[26].transform.Find("-30").gameObject.SetActive(false);
		}

		// Placement for position 0, where slot ChangeZ0 holds 1 to 4 to choose which of Z0, ZZ0,
		// ZZZ0 or ZZZZ0 to show in room Z0Current. Any value above 0 swaps the UI pair, even a
		// value above 4 that shows no child.
		if(NazoFlag[ChangeZ0] > 0){
			int i = 0;
			int currentNo = Z0Current;
			int NazoFlagNo = ChangeZ0+i*2;
			int NazoFlagNo2 = ChangeZ0+1+i*2;
			// The UI child names are the slot numbers with a leading minus; with the default base
			// that gives -31 for placement and -32 for take-back.
			string LinkRoomName = "-"+NazoFlagNo.ToString();
			string LinkRoomName2 = "-"+NazoFlagNo2.ToString();

			string s0 = i.ToString();
			string ZName = "Z";
			string ZZName = "ZZ";
			string ZZZName = "ZZZ";
			string ZZZZName = "ZZZZ";
			if(NazoFlag[NazoFlagNo]==1){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZName+s0).gameObject.SetActive(true);
			}
			if(NazoFlag[NazoFlagNo]==2){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZZName+s0).gameObject.SetActive(true);
			}
			if(NazoFlag[NazoFlagNo]==3){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZZZName+s0).gameObject.SetActive(true);
			}
			if(NazoFlag[NazoFlagNo]==4){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZZZZName+s0).gameObject.SetActive(true);
			}

			LinkGuiManager.RoomUIObj[currentNo].transform.Find(LinkRoomName).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentNo].transform.Find(LinkRoomName2).gameObject.SetActive(true);
			// CheckPenPen runs after every placement. If all four positions are solved, it zeroes
			// the placement slots, so later placement blocks in this pass see 0 and skip, and the
			// slot 39 block below then runs.
			CheckPenPen();

		}
		
		// Take-back for position 0, requested when slot ChangeZ0+1 is 1. The item is chosen from
		// which child is active, so this depends on the placement block above having activated it
		// during the same pass.
		if(NazoFlag[ChangeZ0+1]==1){
			int i = 0;
			int currentRoom = Z0Current;
			int NazoFlagNo = ChangeZ0+i*2;
			int NazoFlagNo2 = ChangeZ0+1+i*2;
			string LinkRoomName = "-"+NazoFlagNo.ToString();
			string LinkRoomName2 = "-"+NazoFlagNo2.ToString();
			string s0 = i.ToString();
			string ZName = "Z";
			string ZZName = "ZZ";
			string ZZZName = "ZZZ";
			string ZZZZName = "ZZZZ";
			// When CheckItemBoxEmpty returns true, the item goes back to LinkItemBox. Otherwise
			// ItemBoxFulObj is shown, isMove is cleared, and the placement slot keeps its value,
			// so the child stays visible.
			if(LinkItemBox.CheckItemBoxEmpty()){
				// Later matches overwrite earlier ones, so ZZZZ beats ZZZ beats ZZ, and Z0Item0 is
				// the result when none of those three is active. With default fields, ZZ0 active
				// gives item 10 and ZZZ0 active gives 12.
				int itemNo = Z0Item0;
				if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZName+s0).gameObject.activeSelf){
					itemNo = Z0Item1;
				}
				
				if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZName+s0).gameObject.activeSelf){
					itemNo = Z0Item2;
				}
				
				if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZZName+s0).gameObject.activeSelf){
					itemNo = Z0Item3;
				}
				
				LinkItemBox.SetItemReturn(itemNo);
				
				// All four candidate children are hidden, not only the chosen one. The UI pair is
				// swapped back (-31 shown, -32 hidden) before the placement slot is cleared.
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZName+s0).gameObject.SetActive(false);
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZName+s0).gameObject.SetActive(false);
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZName+s0).gameObject.SetActive(false);
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZZName+s0).gameObject.SetActive(false);				
				LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName2).gameObject.SetActive(false);
				LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName).gameObject.SetActive(true);
				
				PlayerPrefsSetInt(NazoFlagNo , 0);
			}else{
				LinkGuiManager.ItemBoxFulObj.SetActive(true);
				LinkGuiManager.isMove = false;
			}
			
			// The request slot is cleared on both outcomes, so a later RoomChange pass does not
			// repeat the take-back.
			PlayerPrefsSetInt(NazoFlagNo2, 0);
			
			
		}

		// Position 1 repeats the position 0 logic with i = 1: slots ChangeZ0+2 and ChangeZ0+3 (33
		// and 34 by default), UI children -33 and -34, and children Z1, ZZ1, ZZZ1 and ZZZZ1.
		if(NazoFlag[ChangeZ0+2] > 0){
			int i = 1;
			int currentNo = Z0Current;
			int NazoFlagNo = ChangeZ0+i*2;
			int NazoFlagNo2 = ChangeZ0+1+i*2;
			string LinkRoomName = "-"+NazoFlagNo.ToString();
			string LinkRoomName2 = "-"+NazoFlagNo2.ToString();
			string s0 = i.ToString();
			string ZName = "Z";
			string ZZName = "ZZ";
			string ZZZName = "ZZZ";
			string ZZZZName = "ZZZZ";
			
			if(NazoFlag[NazoFlagNo]==1){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZName+s0).gameObject.SetActive(true);
			}
			if(NazoFlag[NazoFlagNo]==2){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZZName+s0).gameObject.SetActive(true);
			}
			if(NazoFlag[NazoFlagNo]==3){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZZZName+s0).gameObject.SetActive(true);
			}
			if(NazoFlag[NazoFlagNo]==4){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZZZZName+s0).gameObject.SetActive(true);
			}
			
			LinkGuiManager.RoomUIObj[currentNo].transform.Find(LinkRoomName).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentNo].transform.Find(LinkRoomName2).gameObject.SetActive(true);
			CheckPenPen();

		}

		// Take-back for position 1, the same steps as position 0 apart from the slots and the 1
		// suffix on the child names.
		if(NazoFlag[ChangeZ0+3]==1){
			int i = 1;
			int currentRoom = Z0Current;
			int NazoFlagNo = ChangeZ0+i*2;
			int NazoFlagNo2 = ChangeZ0+1+i*2;
			string LinkRoomName = "-"+NazoFlagNo.ToString();
			string LinkRoomName2 = "-"+NazoFlagNo2.ToString();
			string s0 = i.ToString();
			string ZName = "Z";
			string ZZName = "ZZ";
			string ZZZName = "ZZZ";
			string ZZZZName = "ZZZZ";
			if(LinkItemBox.CheckItemBoxEmpty()){
				int itemNo = Z0Item0;
				if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZName+s0).gameObject.activeSelf){
					itemNo = Z0Item1;
				}
				
				if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZName+s0).gameObject.activeSelf){
					itemNo = Z0Item2;
				}
				
				if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZZName+s0).gameObject.activeSelf){
					itemNo = Z0Item3;
				}
				
				LinkItemBox.SetItemReturn(itemNo);
				
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZName+s0).gameObject.SetActive(false);
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZName+s0).gameObject.SetActive(false);
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZName+s0).gameObject.SetActive(false);
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZZName+s0).gameObject.SetActive(false);				
				LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName2).gameObject.SetActive(false);
				LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName).gameObject.SetActive(true);
				
				PlayerPrefsSetInt(NazoFlagNo , 0);
			}else{
				LinkGuiManager.ItemBoxFulObj.SetActive(true);
				LinkGuiManager.isMove = false;
			}
			
			PlayerPrefsSetInt(NazoFlagNo2, 0);
			
			
		}
		
		// Position 2 uses i = 2: slots ChangeZ0+4 and ChangeZ0+5 (35 and 36), UI children -35 and
		// -36, and children with suffix 2.
		if(NazoFlag[ChangeZ0+4] > 0){
			int i = 2;
			int currentNo = Z0Current;
			int NazoFlagNo = ChangeZ0+i*2;
			int NazoFlagNo2 = ChangeZ0+1+i*2;
			string LinkRoomName = "-"+NazoFlagNo.ToString();
			string LinkRoomName2 = "-"+NazoFlagNo2.ToString();
			string s0 = i.ToString();
			string ZName = "Z";
			string ZZName = "ZZ";
			string ZZZName = "ZZZ";
			string ZZZZName = "ZZZZ";
			if(NazoFlag[NazoFlagNo]==1){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZName+s0).gameObject.SetActive(true);
			}
			if(NazoFlag[NazoFlagNo]==2){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZZName+s0).gameObject.SetActive(true);
			}
			if(NazoFlag[NazoFlagNo]==3){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZZZName+s0).gameObject.SetActive(true);
			}
			if(NazoFlag[NazoFlagNo]==4){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZZZZName+s0).gameObject.SetActive(true);
			}
			
			LinkGuiManager.RoomUIObj[currentNo].transform.Find(LinkRoomName).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentNo].transform.Find(LinkRoomName2).gameObject.SetActive(true);
			CheckPenPen();

		}

		
		// Take-back for position 2; as with the other positions, the item number comes from the
		// shared Z0Item0 to Z0Item3 fields.
		if(NazoFlag[ChangeZ0+5]==1){
			int i = 2;
			int currentRoom = Z0Current;
			int NazoFlagNo = ChangeZ0+i*2;
			int NazoFlagNo2 = ChangeZ0+1+i*2;
			string LinkRoomName = "-"+NazoFlagNo.ToString();
			string LinkRoomName2 = "-"+NazoFlagNo2.ToString();
			string s0 = i.ToString();
			string ZName = "Z";
			string ZZName = "ZZ";
			string ZZZName = "ZZZ";
			string ZZZZName = "ZZZZ";
			
			if(LinkItemBox.CheckItemBoxEmpty()){
				int itemNo = Z0Item0;
				if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZName+s0).gameObject.activeSelf){
					itemNo = Z0Item1;
				}
				
				if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZName+s0).gameObject.activeSelf){
					itemNo = Z0Item2;
				}
				
				if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZZName+s0).gameObject.activeSelf){
					itemNo = Z0Item3;
				}
				
				LinkItemBox.SetItemReturn(itemNo);
				
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZName+s0).gameObject.SetActive(false);
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZName+s0).gameObject.SetActive(false);
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZName+s0).gameObject.SetActive(false);
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZZName+s0).gameObject.SetActive(false);				
				LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName2).gameObject.SetActive(false);
				LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName).gameObject.SetActive(true);
				
				PlayerPrefsSetInt(NazoFlagNo , 0);
			}else{
				LinkGuiManager.ItemBoxFulObj.SetActive(true);
				LinkGuiManager.isMove = false;
			}
			
			PlayerPrefsSetInt(NazoFlagNo2, 0);
			
			
		}
		
		// Position 3 uses i = 3: slots ChangeZ0+6 and ChangeZ0+7 (37 and 38) and suffix 3. A
		// placement here can complete the set CheckPenPen tests, which then sets slot 39 before
		// the slot 39 block is reached.
		if(NazoFlag[ChangeZ0+6] > 0){
			int i = 3;
			int currentNo = Z0Current;
			int NazoFlagNo = ChangeZ0+i*2;
			int NazoFlagNo2 = ChangeZ0+1+i*2;
			string LinkRoomName = "-"+NazoFlagNo.ToString();
			string LinkRoomName2 = "-"+NazoFlagNo2.ToString();
			string s0 = i.ToString();
			string ZName = "Z";
			string ZZName = "ZZ";
			string ZZZName = "ZZZ";
			string ZZZZName = "ZZZZ";
			
			if(NazoFlag[NazoFlagNo]==1){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZName+s0).gameObject.SetActive(true);
			}
			if(NazoFlag[NazoFlagNo]==2){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZZName+s0).gameObject.SetActive(true);
			}
			if(NazoFlag[NazoFlagNo]==3){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZZZName+s0).gameObject.SetActive(true);
			}
			if(NazoFlag[NazoFlagNo]==4){
				LinkGuiManager.RoomObj[currentNo].transform.Find(ZZZZName+s0).gameObject.SetActive(true);
			}
			
			LinkGuiManager.RoomUIObj[currentNo].transform.Find(LinkRoomName).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentNo].transform.Find(LinkRoomName2).gameObject.SetActive(true);
			CheckPenPen();

		}
		
		// Take-back for position 3, the same steps with suffix 3 and slots 37 and 38.
		if(NazoFlag[ChangeZ0+7]==1){
			int i = 3;
			int currentRoom = Z0Current;
			int NazoFlagNo = ChangeZ0+i*2;
			int NazoFlagNo2 = ChangeZ0+1+i*2;
			string LinkRoomName = "-"+NazoFlagNo.ToString();
			string LinkRoomName2 = "-"+NazoFlagNo2.ToString();
			string s0 = i.ToString();
			string ZName = "Z";
			string ZZName = "ZZ";
			string ZZZName = "ZZZ";
			string ZZZZName = "ZZZZ";
			
			if(LinkItemBox.CheckItemBoxEmpty()){
				int itemNo = Z0Item0;
				if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZName+s0).gameObject.activeSelf){
					itemNo = Z0Item1;
				}
				
				if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZName+s0).gameObject.activeSelf){
					itemNo = Z0Item2;
				}
				
				if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZZName+s0).gameObject.activeSelf){
					itemNo = Z0Item3;
				}
				
				LinkItemBox.SetItemReturn(itemNo);
				
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZName+s0).gameObject.SetActive(false);
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZName+s0).gameObject.SetActive(false);
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZName+s0).gameObject.SetActive(false);
				LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZZName+s0).gameObject.SetActive(false);				
				LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName2).gameObject.SetActive(false);
				LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName).gameObject.SetActive(true);
				
				PlayerPrefsSetInt(NazoFlagNo , 0);
			}else{
				LinkGuiManager.ItemBoxFulObj.SetActive(true);
				LinkGuiManager.isMove = false;
			}
			
			PlayerPrefsSetInt(NazoFlagNo2, 0);
			
			
		}



		// Slot 39 is the solved state CheckPenPen records (ChangeZ0+8 with the default base).
		// CheckPenPen also zeroes the placement slots, so on a later load this block rebuilds the
		// solved layout itself: Z0, ZZ1, ZZZ2 and ZZZZ3 on, the UI children -31 to -38 off, and
		// room 12's B and -40 on.
		if(NazoFlag[39]==1){
			string ZName = "Z";
			string ZZName = "ZZ";
			string ZZZName = "ZZZ";
			string ZZZZName = "ZZZZ";
			string s0 = "0";
			string s1 = "1";
			string s2 = "2";
			string s3 = "3";

			int currentRoom = Z0Current;
			int NazoFlagNo = ChangeZ0;
			int NazoFlagNo2 = ChangeZ0+1;
			int NazoFlagNo3 = ChangeZ0+2;
			int NazoFlagNo4 = ChangeZ0+3;
			int NazoFlagNo5 = ChangeZ0+4;
			int NazoFlagNo6 = ChangeZ0+5;
			int NazoFlagNo7 = ChangeZ0+6;
			int NazoFlagNo8 = ChangeZ0+7;

			string LinkRoomName = "-"+NazoFlagNo.ToString();
			string LinkRoomName2 = "-"+NazoFlagNo2.ToString();
			string LinkRoomName3 = "-"+NazoFlagNo3.ToString();
			string LinkRoomName4 = "-"+NazoFlagNo4.ToString();
			string LinkRoomName5 = "-"+NazoFlagNo5.ToString();
			string LinkRoomName6 = "-"+NazoFlagNo6.ToString();
			string LinkRoomName7 = "-"+NazoFlagNo7.ToString();
			string LinkRoomName8 = "-"+NazoFlagNo8.ToString();


	
			LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName2).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName4).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName6).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName8).gameObject.SetActive(false);

			LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName3).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName5).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName7).gameObject.SetActive(false);



			LinkGuiManager.RoomObj[currentRoom].transform.Find(ZName+s0).gameObject.SetActive(true);
			LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZName+s1).gameObject.SetActive(true);
			LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZName+s2).gameObject.SetActive(true);
			LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZZName+s3).gameObject.SetActive(true);

			LinkGuiManager.RoomObj[12].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[12].transform.Find("-40").gameObject.SetActive(true);



		}
		
		// Slot 40 runs after slot 39 in the same pass and replaces the B that block turned on in
		// room 12 with C.
		if(NazoFlag[40]==1){

			LinkGuiManager.RoomObj[12].transform.Find("B").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[12].transform.Find("C").gameObject.SetActive(true);

			LinkGuiManager.RoomUIObj[12].transform.Find("-40").gameObject.SetActive(false);


		}

		// Slot 41 shows room 19's B and hides its -41 UI child; when the slot is 0 nothing here is
		// undone.
		if(NazoFlag[41]==1){
			
			LinkGuiManager.RoomObj[19].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[19].transform.Find("-41").gameObject.SetActive(false);


		}




	}


	/// <summary>
	/// Treats the ChangeZ0 positions as solved only when Z0, ZZ1, ZZZ2 and ZZZZ3 are active
	/// together, that is, when slots 31, 33, 35 and 37 hold 1, 2, 3 and 4. When solved, it hides
	/// the take-back UI children and opens room 12's B and -40. It then zeroes the four placement
	/// slots and sets slot ChangeZ0+8 to 1, saving each to both keys.
	/// </summary>
	public void CheckPenPen(){

		int NazoFlagNo = ChangeZ0;
		int NazoFlagNo2 = ChangeZ0+1;
		string LinkRoomName2 = "-"+NazoFlagNo2.ToString();

		int NazoFlagNo3 = ChangeZ0+2;

		int NazoFlagNo4 = ChangeZ0+3;
		string LinkRoomName4 = "-"+NazoFlagNo4.ToString();

		int NazoFlagNo5 = ChangeZ0+4;
		int NazoFlagNo6 = ChangeZ0+5;
		string LinkRoomName6 = "-"+NazoFlagNo6.ToString();

		int NazoFlagNo7 = ChangeZ0+6;
		int NazoFlagNo8 = ChangeZ0+7;
		string LinkRoomName8 = "-"+NazoFlagNo8.ToString();

		int NazoFlagNo9 = ChangeZ0+8;

		int currentRoom = Z0Current;


		string ZName = "Z";
		string ZZName = "ZZ";
		string ZZZName = "ZZZ";
		string ZZZZName = "ZZZZ";
		string s0 = "0";
		string s1 = "1";
		string s2 = "2";
		string s3 = "3";
		

		// The test reads activeSelf, so it reflects the children as left by the placement blocks
		// run so far in this pass, not the slot values directly.
		if(LinkGuiManager.RoomObj[currentRoom].transform.Find(ZName+s0).gameObject.activeSelf
      &&LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZName+s1).gameObject.activeSelf
      &&LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZName+s2).gameObject.activeSelf
      &&LinkGuiManager.RoomObj[currentRoom].transform.Find(ZZZZName+s3).gameObject.activeSelf){
										
			// Only the take-back children -32, -34, -36 and -38 are hidden here; each placement
			// block hid its own -31, -33, -35 or -37 child when its slot was above 0.
			LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName2).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName4).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName6).gameObject.SetActive(false);
			LinkGuiManager.RoomUIObj[currentRoom].transform.Find(LinkRoomName8).gameObject.SetActive(false);

			LinkGuiManager.RoomObj[12].transform.Find("B").gameObject.SetActive(true);
			LinkGuiManager.RoomUIObj[12].transform.Find("-40").gameObject.SetActive(true);

			// The placement slots are zeroed, not the take-back slots, so from now on the children
			// are shown by the slot 39 block rather than by the placement blocks.
			NazoFlag[NazoFlagNo] = 0;
			PlayerPrefsSetInt(NazoFlagNo , 0);

			NazoFlag[NazoFlagNo3] = 0;
			PlayerPrefsSetInt(NazoFlagNo3 , 0);

			NazoFlag[NazoFlagNo5] = 0;
			PlayerPrefsSetInt(NazoFlagNo5 , 0);

			NazoFlag[NazoFlagNo7] = 0;
			PlayerPrefsSetInt(NazoFlagNo7 , 0);



			NazoFlag[NazoFlagNo9] = 1;
			PlayerPrefsSetInt(NazoFlagNo9 , 1);
		}

	}


	/// <summary>
	/// Starts CoCheckStone only when all five named children of RoomObj[17] are active at once; if
	/// any one is inactive, nothing happens.
	/// </summary>
	void CheckStone(){
		if(LinkGuiManager.RoomObj[17].transform.Find("N").gameObject.activeSelf
		 &&LinkGuiManager.RoomObj[17].transform.Find("E (1)").gameObject.activeSelf
		 &&LinkGuiManager.RoomObj[17].transform.Find("S (2)").gameObject.activeSelf
		 &&LinkGuiManager.RoomObj[17].transform.Find("T (3)").gameObject.activeSelf
		 &&LinkGuiManager.RoomObj[17].transform.Find("O (4)").gameObject.activeSelf){
			StartCoroutine(CoCheckStone());
		}

	}


	/// <summary>
	/// Locks input for about 1.5 seconds. After 0.5 s it hides the five children, clears slots 98,
	/// 100, 102, 104, 106 and 92, sets slot 108, swaps UI children in rooms 17, 27 and 64 and
	/// resets the camera's AmplifyColorEffect. It then waits 1 s before setting isMove back to
	/// true.
	/// </summary>
	IEnumerator CoCheckStone(){
		LinkGuiManager.isMove = false;

		yield return new WaitForSeconds(0.5f);
		SetEff(LinkGuiManager.EffPosObj.transform.Find("17").gameObject,13);

		LinkGuiManager.RoomObj[17].transform.Find("S (2)").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[17].transform.Find("T (3)").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[17].transform.Find("O (4)").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[17].transform.Find("N").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[17].transform.Find("E (1)").gameObject.SetActive(false);

		NazoFlag[98] = 0;
		NazoFlag[100] = 0;
		NazoFlag[102] = 0;
		NazoFlag[104] = 0;
		NazoFlag[106] = 0;
		NazoFlag[108] = 1;
		NazoFlag[92] = 0;
		
		
		PlayerPrefsSetInt(98 ,0);
		PlayerPrefsSetInt(100 ,0);
		PlayerPrefsSetInt(102 ,0);
		PlayerPrefsSetInt(104 ,0);
		PlayerPrefsSetInt(106 ,0);
		PlayerPrefsSetInt(108 ,1);
		PlayerPrefsSetInt(92 ,0);

		// Each hidden UI child is named one above a cleared slot; for example, slot 98 pairs with
		// -99.
		LinkGuiManager.RoomUIObj[17].transform.Find("-99").gameObject.SetActive(false);
		LinkGuiManager.RoomUIObj[17].transform.Find("-101").gameObject.SetActive(false);
		LinkGuiManager.RoomUIObj[17].transform.Find("-103").gameObject.SetActive(false);
		LinkGuiManager.RoomUIObj[17].transform.Find("-105").gameObject.SetActive(false);
		LinkGuiManager.RoomUIObj[17].transform.Find("-107").gameObject.SetActive(false);

		LinkGuiManager.RoomObj[17].transform.Find("D").gameObject.SetActive(true);
		LinkGuiManager.RoomObj[27].transform.Find("C").gameObject.SetActive(true);
		LinkGuiManager.RoomObj[64].transform.Find("C").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[17].transform.Find("C").gameObject.SetActive(false);
		
		
		LinkGuiManager.RoomUIObj[27].transform.Find("-109").gameObject.SetActive(true);
		
		// The blend texture and amount are reset before the Color preference decides whether the
		// effect stays on, so when it stays enabled no LUT blend is applied.
		LinkGuiManager.ImageCamera.GetComponent<AmplifyColorEffect>().enabled = true;
		LinkGuiManager.ImageCamera.GetComponent<AmplifyColorEffect>().LutBlendTexture = null;
		LinkGuiManager.ImageCamera.GetComponent<AmplifyColorEffect>().BlendAmount = 0;
		// A stored Color of 0, or a missing key, turns the color effect off, as on the title.
		int colorChange = PlayerPrefs.GetInt("Color",0);
		if(colorChange == 0){
			LinkGuiManager.ImageCamera.GetComponent<AmplifyColorEffect>().enabled = false;
		}
	
		LinkGuiManager.RoomUIObj[64].transform.Find("-91").gameObject.SetActive(true);
		LinkGuiManager.RoomUIObj[64].transform.Find("-92").gameObject.SetActive(false);
		
		// Input stays locked for this last second after all changes are made.
		yield return new WaitForSeconds(1.0f);

		LinkGuiManager.isMove = true;
	}


	/// <summary>
	/// Hides room 16's B and its -90 UI child, marks slot 90 as 2 right away, then keeps input
	/// locked for 0.5 s. The slot is saved before the wait, so it is stored even if the coroutine
	/// stops during the wait.
	/// </summary>
	IEnumerator CoBreakWarpZone(){

		LinkGuiManager.isMove = false;
		
		LinkGuiManager.RoomObj[16].transform.Find("B").gameObject.SetActive(false);
		LinkGuiManager.RoomUIObj[16].transform.Find("-90").gameObject.SetActive(false);
		SetEff(LinkGuiManager.EffPosObj.transform.Find("16").gameObject,11);

		NazoFlag[90] = 2;
		PlayerPrefsSetInt(90 , 2);


		yield return new WaitForSeconds(0.5f);
		
		LinkGuiManager.isMove = true;
	}

	
	/// <summary>
	/// Moves the player from room 16 to room 13. The warp effect shows for 1 s, then room 16's
	/// objects are deactivated, room 13's activated, slot 0 set to 13 and slot 90 cleared. Input
	/// returns after another 1.5 s and the effect object hides 0.5 s later, about 3 s in all. Room
	/// 16 is turned off whichever room was active.
	/// </summary>
	IEnumerator CoWarpZone(){
		
		LinkGuiManager.isMove = false;

		int toRoomNum = 13;
		LinkGuiManager.WarpEffObj.SetActive(true);
		
		yield return new WaitForSeconds(1.0f);
		

		LinkGuiManager.RoomObj[16].SetActive(false);
		LinkGuiManager.RoomUIObj[16].SetActive(false);

		LinkGuiManager.RoomObj[toRoomNum].SetActive(true);
		LinkGuiManager.RoomUIObj[toRoomNum].SetActive(true);


		// Slot 0 holds the current room index; writing both keys here has the same effect as
		// PlayerPrefsSetInt(0, 13).
		NazoFlag[0] = toRoomNum;
		PlayerPrefs.SetInt("NazoFlag"+0 ,NazoFlag[0]);
		PlayerPrefs.SetInt("NazoFlagBak"+0 ,NazoFlag[0]);
		
		NazoFlag[90] = 0;
		PlayerPrefsSetInt(90 , 0);

		yield return new WaitForSeconds(1.5f);
		
		LinkGuiManager.isMove = true;

		
		yield return new WaitForSeconds(0.5f);
		
		LinkGuiManager.WarpEffObj.SetActive(false);
	}



	/// <summary>
	/// Starts CoMahouBinBlack and returns at once while the sequence runs over the next two
	/// seconds.
	/// </summary>
	void MahouBinBlack(){
		StartCoroutine(CoMahouBinBlack());
	}

	/// <summary>
	/// Steps room 13 through D, then F, then G and E over two seconds with input locked, and swaps
	/// the -88 UI child for -89. Slot 88 is written as 2 only at the end, so if the coroutine stops
	/// early the slot is not saved.
	/// </summary>
	IEnumerator CoMahouBinBlack(){
		LinkGuiManager.isMove = false;

		LinkGuiManager.RoomObj[13].transform.Find("D").gameObject.SetActive(true);

		yield return new WaitForSeconds(0.5f);

		LinkGuiManager.RoomObj[13].transform.Find("F").gameObject.SetActive(true);

		yield return new WaitForSeconds(0.5f);
		
		LinkGuiManager.RoomObj[13].transform.Find("D").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[13].transform.Find("C").gameObject.SetActive(false);



		LinkGuiManager.RoomObj[13].transform.Find("G").gameObject.SetActive(true);
		LinkGuiManager.RoomObj[13].transform.Find("E").gameObject.SetActive(true);


		LinkGuiManager.RoomUIObj[13].transform.Find("-88").gameObject.SetActive(false);
		LinkGuiManager.RoomUIObj[13].transform.Find("-89").gameObject.SetActive(true);
		

		yield return new WaitForSeconds(1.0f);
		
		LinkGuiManager.RoomObj[13].transform.Find("F").gameObject.SetActive(false);



		NazoFlag[88] = 2;
		PlayerPrefsSetInt(88 , 2);

		LinkGuiManager.isMove = true;
	}




	/// <summary>
	/// Starts CoCheckBerroomTakaraOku when both C and D of RoomObj[56] are active.
	/// </summary>
	void CheckBerroomTakaraOku(){
		if(LinkGuiManager.RoomObj[56].transform.Find("C").gameObject.activeSelf
		   &&LinkGuiManager.RoomObj[56].transform.Find("D").gameObject.activeSelf){
			StartCoroutine(CoCheckBerroomTakaraOku());
		}
		
	}

	
	/// <summary>
	/// Over about one second with isMove false, swaps room 56's C and D for E and F, then for G and
	/// the 61 UI child. It records the result by clearing slots 77 and 78 and setting 79.
	/// </summary>
	IEnumerator CoCheckBerroomTakaraOku(){
		LinkGuiManager.isMove = false;
		
		yield return new WaitForSeconds(0.5f);


		LinkGuiManager.RoomObj[56].transform.Find("C").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[56].transform.Find("D").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[56].transform.Find("E").gameObject.SetActive(true);
		LinkGuiManager.RoomObj[56].transform.Find("F").gameObject.SetActive(true);


		yield return new WaitForSeconds(0.5f);
		
		LinkGuiManager.RoomObj[56].transform.Find("E").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[56].transform.Find("F").gameObject.SetActive(false);

		
		LinkGuiManager.RoomObj[56].transform.Find("G").gameObject.SetActive(true);
		LinkGuiManager.RoomUIObj[56].transform.Find("61").gameObject.SetActive(true);



		NazoFlag[77] = 0;
		NazoFlag[78] = 0;
		NazoFlag[79] = 1;
		PlayerPrefsSetInt(77 ,0);
		PlayerPrefsSetInt(78 ,0);
		PlayerPrefsSetInt(79 ,1);

		
		LinkGuiManager.isMove = true;
		
	}



	/// <summary>
	/// Starts CoMahouBinAttackGet and returns at once.
	/// </summary>
	void MahouBinAttackGet(){
		StartCoroutine(CoMahouBinAttackGet());
	}
	
	/// <summary>
	/// Besides changing room 55, turns on G and H in room 26 and B and C in rooms 24 and 21, and
	/// swaps -74 for -75. After a further second it hides D and writes 2 to slot 74; the whole
	/// sequence takes two seconds with input locked.
	/// </summary>
	IEnumerator CoMahouBinAttackGet(){
		LinkGuiManager.isMove = false;
		
		
		
		LinkGuiManager.RoomObj[55].transform.Find("E").gameObject.SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		
		LinkGuiManager.RoomObj[55].transform.Find("D").gameObject.SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		
		LinkGuiManager.RoomObj[55].transform.Find("E").gameObject.SetActive(false);


		LinkGuiManager.RoomObj[55].transform.Find("B").gameObject.SetActive(true);
		LinkGuiManager.RoomObj[55].transform.Find("C").gameObject.SetActive(true);

		LinkGuiManager.RoomObj[26].transform.Find("G").gameObject.SetActive(true);
		LinkGuiManager.RoomObj[26].transform.Find("H").gameObject.SetActive(true);

		LinkGuiManager.RoomObj[24].transform.Find("B").gameObject.SetActive(true);
		LinkGuiManager.RoomObj[24].transform.Find("C").gameObject.SetActive(true);

		LinkGuiManager.RoomObj[21].transform.Find("B").gameObject.SetActive(true);
		LinkGuiManager.RoomObj[21].transform.Find("C").gameObject.SetActive(true);

		LinkGuiManager.RoomUIObj[55].transform.Find("-74").gameObject.SetActive(false);
		LinkGuiManager.RoomUIObj[55].transform.Find("-75").gameObject.SetActive(true);
		
		yield return new WaitForSeconds(1.0f);
		
		LinkGuiManager.RoomObj[55].transform.Find("D").gameObject.SetActive(false);
		

		
		NazoFlag[74] = 2;
		PlayerPrefsSetInt(74 , 2);

		LinkGuiManager.isMove = true;
	}


	
	/// <summary>
	/// Starts CoCheckBerroomTakara when both B and C of RoomObj[26] are active.
	/// </summary>
	void CheckBerroomTakara(){
		if(LinkGuiManager.RoomObj[26].transform.Find("B").gameObject.activeSelf
		   &&LinkGuiManager.RoomObj[26].transform.Find("C").gameObject.activeSelf){
			StartCoroutine(CoCheckBerroomTakara());
		}
		
	}
	

	/// <summary>
	/// Follows the same shape as CoCheckBerroomTakaraOku for room 26. B and C become D and E, then
	/// F and the 59 UI child, with slots 70 and 71 cleared and slot 72 set.
	/// </summary>
	IEnumerator CoCheckBerroomTakara(){
		LinkGuiManager.isMove = false;

		yield return new WaitForSeconds(0.5f);
		

		LinkGuiManager.RoomObj[26].transform.Find("B").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[26].transform.Find("C").gameObject.SetActive(false);

		LinkGuiManager.RoomObj[26].transform.Find("D").gameObject.SetActive(true);
		LinkGuiManager.RoomObj[26].transform.Find("E").gameObject.SetActive(true);

		
		yield return new WaitForSeconds(0.5f);

		LinkGuiManager.RoomObj[26].transform.Find("D").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[26].transform.Find("E").gameObject.SetActive(false);

		LinkGuiManager.RoomObj[26].transform.Find("F").gameObject.SetActive(true);

		LinkGuiManager.RoomUIObj[26].transform.Find("59").gameObject.SetActive(true);

		
		NazoFlag[70] = 0;
		NazoFlag[71] = 0;
		NazoFlag[72] = 1;
		PlayerPrefsSetInt(70 ,0);
		PlayerPrefsSetInt(71 ,0);
		PlayerPrefsSetInt(72 ,1);
		LinkGuiManager.isMove = true;
	}




	/// <summary>
	/// Acts at once, with no coroutine or input lock, when C, D, E and F of RoomObj[50] are all
	/// active. It shows B there, swaps room 31's A for C, shows room 29's E and sets slot 57.
	/// Calling it again while the condition holds repeats the same changes.
	/// </summary>
	void ChechHouseki(){
		if(LinkGuiManager.RoomObj[50].transform.Find("C").gameObject.activeSelf
		   &&LinkGuiManager.RoomObj[50].transform.Find("D").gameObject.activeSelf
		   &&LinkGuiManager.RoomObj[50].transform.Find("E").gameObject.activeSelf
		   &&LinkGuiManager.RoomObj[50].transform.Find("F").gameObject.activeSelf){
						
			LinkGuiManager.RoomObj[50].transform.Find("B").gameObject.SetActive(true);
			
			LinkGuiManager.RoomObj[31].transform.Find("A").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[31].transform.Find("C").gameObject.SetActive(true);

			LinkGuiManager.RoomObj[29].transform.Find("E").gameObject.SetActive(true);
			// Room 31's -8 UI child is shown only while slot 8 is still 0.
			if(NazoFlag[8]==0){
				LinkGuiManager.RoomUIObj[31].transform.Find("-8").gameObject.SetActive(true);
			}


			NazoFlag[57] = 1;
			PlayerPrefsSetInt(57 ,1);

		}
		
	}



	/// <summary>
	/// Tests two rooms: the four named children of RoomObj[35] and C of RoomObj[52] must all be
	/// active before CoCheckFood starts.
	/// </summary>
	public void CheckFood(){


		if(LinkGuiManager.RoomObj[35].transform.Find("D").gameObject.activeSelf
		   &&LinkGuiManager.RoomObj[35].transform.Find("G (1)").gameObject.activeSelf
		   &&LinkGuiManager.RoomObj[35].transform.Find("B (2)").gameObject.activeSelf
		   &&LinkGuiManager.RoomObj[35].transform.Find("C (3)").gameObject.activeSelf
		   &&LinkGuiManager.RoomObj[52].transform.Find("C").gameObject.activeSelf){
			StartCoroutine(CoCheckFood());

		}

	}

	IEnumerator CoCheckFood(){
		LinkGuiManager.isMove = false;

		yield return new WaitForSeconds(0.5f);
		
		SetEff(LinkGuiManager.EffPosObj.transform.Find("35").gameObject,3);
		
		yield return new WaitForSeconds(0.5f);

		LinkGuiManager.RoomObj[35].transform.Find("D").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[35].transform.Find("G (1)").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[35].transform.Find("B (2)").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[35].transform.Find("C (3)").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[52].transform.Find("C").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[35].transform.Find("H").gameObject.SetActive(false);
		
		LinkSoundScript.EffNumFals(5);

		NazoFlag[45] = 0;
		NazoFlag[47] = 0;
		NazoFlag[49] = 0;
		NazoFlag[51] = 0;
		NazoFlag[53] = 0;
		NazoFlag[54] = 1;

		PlayerPrefsSetInt(45 ,0);
		PlayerPrefsSetInt(47 ,0);
		PlayerPrefsSetInt(49 ,0);
		PlayerPrefsSetInt(51 ,0);
		PlayerPrefsSetInt(53 ,0);
		PlayerPrefsSetInt(54 ,1);

		// Each hidden UI child, -46 to -52, is named one above a cleared slot.
		LinkGuiManager.RoomUIObj[35].transform.Find("-46").gameObject.SetActive(false);
		LinkGuiManager.RoomUIObj[35].transform.Find("-48").gameObject.SetActive(false);
		LinkGuiManager.RoomUIObj[35].transform.Find("-50").gameObject.SetActive(false);
		LinkGuiManager.RoomUIObj[35].transform.Find("-52").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[35].transform.Find("I").gameObject.SetActive(true);



		yield return new WaitForSeconds(1.5f);

		SetEff(LinkGuiManager.EffPosObj.transform.Find("35").gameObject,4);

		yield return new WaitForSeconds(0.2f);

		LinkGuiManager.RoomObj[35].transform.Find("I").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[35].transform.Find("J").gameObject.SetActive(true);
		LinkGuiManager.RoomUIObj[35].transform.Find("-55").gameObject.SetActive(true);

		LinkGuiManager.isMove = true;
	}
	

	/// <summary>
	/// Writes one slot: updates NazoFlag and both its live and backup keys, so a later load reads
	/// the same value from either key. no must be 0 to 199.
	/// </summary>
	public void PlayerPrefsSetInt(int no ,int i){
		NazoFlag[no] = i;	
		PlayerPrefs.SetInt("NazoFlag"+no ,NazoFlag[no]);
		PlayerPrefs.SetInt("NazoFlagBak"+no ,NazoFlag[no]);
	}
	
	
	
	/// <summary>
	/// Handles a tap on the side named L or R; any other name skips to the final test. Three
	/// mirrored sets of children are kept in step in rooms 39, 5 and 0: B/C/D, E/F/G and F/G/H on
	/// the L side, and E/F/G, H/I/J and I/J/K on the R side. Tapping a side that already holds
	/// something empties it. Tapping an empty side places the first held item, checked as
	/// ItemFlag[2], then [3], then [4], and removes that item from the other side.
	/// </summary>
	public void SetTenBin(GameObject go){
		if(go.name == "L"){
			// NoSet is true when the L side already shows any item, in which case clearing that
			// side is the whole effect.
			bool NoSet = false;
			if(LinkGuiManager.RoomObj[39].transform.Find("B").gameObject.activeSelf
			   || LinkGuiManager.RoomObj[39].transform.Find("C").gameObject.activeSelf
			   || LinkGuiManager.RoomObj[39].transform.Find("D").gameObject.activeSelf){
				NoSet = true;
			}
			
			LinkGuiManager.RoomObj[39].transform.Find("B").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[39].transform.Find("C").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[39].transform.Find("D").gameObject.SetActive(false);
			
			LinkGuiManager.RoomObj[5].transform.Find("E").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[5].transform.Find("F").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[5].transform.Find("G").gameObject.SetActive(false);
			
			LinkGuiManager.RoomObj[0].transform.Find("F").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[0].transform.Find("G").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[0].transform.Find("H").gameObject.SetActive(false);
			
			if(NoSet==false){
				
				if(LinkItemBox.ItemFlag[2]==1){
					LinkGuiManager.RoomObj[39].transform.Find("D").gameObject.SetActive(true);
					LinkGuiManager.RoomObj[39].transform.Find("G").gameObject.SetActive(false);

					LinkGuiManager.RoomObj[5].transform.Find("G").gameObject.SetActive(true);
					LinkGuiManager.RoomObj[5].transform.Find("J").gameObject.SetActive(false);
					
					LinkGuiManager.RoomObj[0].transform.Find("H").gameObject.SetActive(true);
					LinkGuiManager.RoomObj[0].transform.Find("K").gameObject.SetActive(false);
				}else if(LinkItemBox.ItemFlag[3]==1){
					LinkGuiManager.RoomObj[39].transform.Find("B").gameObject.SetActive(true);
					LinkGuiManager.RoomObj[39].transform.Find("E").gameObject.SetActive(false);
					
					LinkGuiManager.RoomObj[5].transform.Find("E").gameObject.SetActive(true);
					LinkGuiManager.RoomObj[5].transform.Find("H").gameObject.SetActive(false);
					
					LinkGuiManager.RoomObj[0].transform.Find("F").gameObject.SetActive(true);
					LinkGuiManager.RoomObj[0].transform.Find("I").gameObject.SetActive(false);
				}else if(LinkItemBox.ItemFlag[4]==1){
					LinkGuiManager.RoomObj[39].transform.Find("C").gameObject.SetActive(true);
					LinkGuiManager.RoomObj[39].transform.Find("F").gameObject.SetActive(false);
					
					LinkGuiManager.RoomObj[5].transform.Find("F").gameObject.SetActive(true);
					LinkGuiManager.RoomObj[5].transform.Find("I").gameObject.SetActive(false);
					
					LinkGuiManager.RoomObj[0].transform.Find("G").gameObject.SetActive(true);
					LinkGuiManager.RoomObj[0].transform.Find("J").gameObject.SetActive(false);
				}
			}
		}
		
		if(go.name == "R"){
			bool NoSet = false;
			
			// R mirrors L: NoSet is true when any R-side child in room 39 is active.
			if(LinkGuiManager.RoomObj[39].transform.Find("E").gameObject.activeSelf
			   || LinkGuiManager.RoomObj[39].transform.Find("F").gameObject.activeSelf
			   || LinkGuiManager.RoomObj[39].transform.Find("G").gameObject.activeSelf){
				NoSet = true;
			}
			
			LinkGuiManager.RoomObj[39].transform.Find("E").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[39].transform.Find("F").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[39].transform.Find("G").gameObject.SetActive(false);
			
			LinkGuiManager.RoomObj[5].transform.Find("H").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[5].transform.Find("I").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[5].transform.Find("J").gameObject.SetActive(false);
			
			LinkGuiManager.RoomObj[0].transform.Find("I").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[0].transform.Find("J").gameObject.SetActive(false);
			LinkGuiManager.RoomObj[0].transform.Find("K").gameObject.SetActive(false);
			
			if(NoSet==false){
				
				// Placing on R turns the item's L-side children off; for example, ItemFlag[4] == 1
				// turns room 39 C off and F on.
				if(LinkItemBox.ItemFlag[2]==1){
					LinkGuiManager.RoomObj[39].transform.Find("D").gameObject.SetActive(false);
					LinkGuiManager.RoomObj[39].transform.Find("G").gameObject.SetActive(true);
					
					LinkGuiManager.RoomObj[5].transform.Find("G").gameObject.SetActive(false);
					LinkGuiManager.RoomObj[5].transform.Find("J").gameObject.SetActive(true);
					
					LinkGuiManager.RoomObj[0].transform.Find("H").gameObject.SetActive(false);
					LinkGuiManager.RoomObj[0].transform.Find("K").gameObject.SetActive(true);
				}else if(LinkItemBox.ItemFlag[3]==1){
					LinkGuiManager.RoomObj[39].transform.Find("B").gameObject.SetActive(false);
					LinkGuiManager.RoomObj[39].transform.Find("E").gameObject.SetActive(true);
					
					LinkGuiManager.RoomObj[5].transform.Find("E").gameObject.SetActive(false);
					LinkGuiManager.RoomObj[5].transform.Find("H").gameObject.SetActive(true);
					
					LinkGuiManager.RoomObj[0].transform.Find("F").gameObject.SetActive(false);
					LinkGuiManager.RoomObj[0].transform.Find("I").gameObject.SetActive(true);
				}else if(LinkItemBox.ItemFlag[4]==1){
					LinkGuiManager.RoomObj[39].transform.Find("C").gameObject.SetActive(false);
					LinkGuiManager.RoomObj[39].transform.Find("F").gameObject.SetActive(true);
					
					LinkGuiManager.RoomObj[5].transform.Find("F").gameObject.SetActive(false);
					LinkGuiManager.RoomObj[5].transform.Find("I").gameObject.SetActive(true);
					
					LinkGuiManager.RoomObj[0].transform.Find("G").gameObject.SetActive(false);
					LinkGuiManager.RoomObj[0].transform.Find("J").gameObject.SetActive(true);
				}
			}
			
		}
		
		// Completion test run after either side: item 3 on the left (B) with item 4 on the right
		// (F) locks input and starts CoSetTenbin. Any other arrangement leaves input unchanged.
		if(LinkGuiManager.RoomObj[39].transform.Find("B").gameObject.activeSelf
		   && LinkGuiManager.RoomObj[39].transform.Find("F").gameObject.activeSelf){
			LinkGuiManager.isMove = false;
			SetEff(LinkGuiManager.EffPosObj.transform.Find("39").gameObject,1);
			StartCoroutine(CoSetTenbin());
		}
	}
	
	
	/// <summary>
	/// Relies on SetTenBin having set isMove false. After 0.5 s it hides the two placed items in
	/// all three rooms and calls DelItemBox for items 3 and 4. After 1 s more it shows H, K and L
	/// and room 39's -16 UI child, then restores input 0.5 s later, 2 s in all.
	/// </summary>
	IEnumerator CoSetTenbin(){
		
		yield return new WaitForSeconds(0.5f);
		
		LinkGuiManager.RoomObj[39].transform.Find("B").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[39].transform.Find("F").gameObject.SetActive(false);
		
		LinkGuiManager.RoomObj[5].transform.Find("E").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[5].transform.Find("I").gameObject.SetActive(false);
		
		LinkGuiManager.RoomObj[0].transform.Find("F").gameObject.SetActive(false);
		LinkGuiManager.RoomObj[0].transform.Find("J").gameObject.SetActive(false);
		
		LinkItemBox.DelItemBox(3);
		LinkItemBox.DelItemBox(4);
		
		yield return new WaitForSeconds(0.8f);
		
		SetEff(LinkGuiManager.EffPosObj.transform.Find("39").gameObject,2);

		yield return new WaitForSeconds(0.2f);

		
		LinkGuiManager.RoomObj[39].transform.Find("H").gameObject.SetActive(true);
		LinkGuiManager.RoomObj[5].transform.Find("K").gameObject.SetActive(true);
		LinkGuiManager.RoomObj[0].transform.Find("L").gameObject.SetActive(true);
		
		LinkGuiManager.RoomUIObj[39].transform.Find("-16").gameObject.SetActive(true);
		
		yield return new WaitForSeconds(0.5f);
		
		LinkGuiManager.isMove = true;
	}

	/// <summary>
	/// Plays effect Effnum once for each direct child of go named name; foreach over a Transform
	/// visits only direct children, and several children with that name each play. The position
	/// moves toward CanvasCameraObj by the fraction shindo, clamped by Mathf.Lerp to 0..1. A value
	/// of 0 keeps the child's position, 1 uses the camera's, and 0.25 with child x 4 and camera x 0
	/// gives x 3.
	/// </summary>
	public void SetEffect(GameObject go ,string name,int Effnum,float scale,float shindo){
		foreach (Transform child in go.transform){
			if(child.name == name){
				Vector3 pos = child.position;
				pos.x = Mathf.Lerp(pos.x,CanvasCameraObj.transform.position.x,shindo);
				pos.y = Mathf.Lerp(pos.y,CanvasCameraObj.transform.position.y,shindo);
				pos.z = Mathf.Lerp(pos.z,CanvasCameraObj.transform.position.z,shindo);
				LinkSoundScript.PlayEff(pos,Effnum,3f,scale);
			}
		}
	}

	public void SetEff(GameObject go ,int set){
		int num = 0;
		foreach (Transform child in go.transform){
			num = int.Parse(child.name);
		}
      
	}

	/// <summary>
	/// Deletes every PlayerPrefs key, not only the ones used here. On the next Start, ResetData
	/// reads its default 0, so the normal load runs and every slot and counter comes back 0 from
	/// both live and backup keys.
	/// </summary>
	public void SetDellAll(){
		PlayerPrefs.DeleteAll();

	}
}
