using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The five-slot item box. ItemFlag[n] is 1 while item n is held, and BoxItemNum holds the item in
/// each slot (0 = empty). Every change is saved at once under the main key and its "Bak" twin.
/// </summary>
public class ItemBox : MonoBehaviour
{
	public int[] ItemFlag;
	public int[] BoxItemNum;
	public GameObject[] ItemBoxObj;
	public Sprite[] ItemSprite;
	public Sprite[] AppleItemSprite;

	// 調べるとアイテムが手に入るオブジェクトの番号と、そのアイテムの番号
	int[] GetObjNo = { 1, 4, 8, 7, 10, 12, 14, 15, 19, 24, 26, 21, 30, 28, 40 };
	int[] GetItemNo = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 };

	// Loaded in Awake so that ChangeRoom.Start can use it. ResetData has ChangeRoom.Start's
	// meaning: 1 empties everything, -1 takes the Debug* backup, anything else the saved progress.
	void Awake()
	{
		ItemFlag = new int[100];
		BoxItemNum = new int[5];
		int ResetFlag = PlayerPrefs.GetInt("ResetData", 0);
		for (int i = 0; i < ItemFlag.Length; i++) {
			ItemFlag[i] = LoadNum("ItemNum", i, ResetFlag);
		}
		for (int i = 0; i < BoxItemNum.Length; i++) {
			BoxItemNum[i] = LoadNum("BoxItemNum", i, ResetFlag);
		}
		SetItemBoxImage();
	}

	int LoadNum(string key, int i, int ResetFlag)
	{
		if (ResetFlag == 1) {
			SaveNum(key, i, 0);
			return 0;
		}
		if (ResetFlag == -1) {
			int num = PlayerPrefs.GetInt("Debug" + key + i, 0);
			SaveNum(key, i, num);
			return num;
		}
		// A zero in the main key falls back to the backup key.
		int n = PlayerPrefs.GetInt(key + i, 0);
		if (n == 0) {
			n = PlayerPrefs.GetInt(key + "Bak" + i, 0);
		}
		return n;
	}

	void SaveNum(string key, int i, int num)
	{
		PlayerPrefs.SetInt(key + i, num);
		PlayerPrefs.SetInt(key + "Bak" + i, num);
	}

	/// <summary>
	/// True when tapping object no gives an item.
	/// </summary>
	public bool CheckGetItem(int no)
	{
		return System.Array.IndexOf(GetObjNo, no) >= 0;
	}

	public void StartGetItem(int no)
	{
		SetItemReturn(GetItemNo[System.Array.IndexOf(GetObjNo, no)]);
	}

	public bool CheckItemBoxEmpty()
	{
		return System.Array.IndexOf(BoxItemNum, 0) >= 0;
	}

	/// <summary>
	/// Puts the item into the first free slot.
	/// </summary>
	public void SetItemReturn(int item)
	{
		int slot = System.Array.IndexOf(BoxItemNum, 0);
		ItemFlag[item] = 1;
		SaveNum("ItemNum", item, 1);
		BoxItemNum[slot] = item;
		SaveNum("BoxItemNum", slot, item);
		SetItemBoxImage();
	}

	/// <summary>
	/// Takes the item out and empties its slot; the other slots stay where they are.
	/// </summary>
	public void DelItemBox(int item)
	{
		ItemFlag[item] = 0;
		SaveNum("ItemNum", item, 0);
		int slot = System.Array.IndexOf(BoxItemNum, item);
		if (slot >= 0) {
			BoxItemNum[slot] = 0;
			SaveNum("BoxItemNum", slot, 0);
		}
		SetItemBoxImage();
	}

	void SetItemBoxImage()
	{
		for (int i = 0; i < ItemBoxObj.Length; i++) {
			GameObject image = ItemBoxObj[i].transform.Find("ItemImage").gameObject;
			image.SetActive(BoxItemNum[i] != 0);
			image.GetComponent<Image>().sprite = ItemSprite[BoxItemNum[i]];
		}
	}
}
