using UnityEngine;

/// <summary>
/// Plays a monster's Animator states. A monster already beaten when a game loads gets isDie from
/// ChangeRoom.RoomChange, which may run after this Start, so Update shows "Die" once it is set.
/// </summary>
public class MonsterControll : MonoBehaviour
{
	public bool isDie;
	bool isDieAnim;

	void Update()
	{
		if (isDie && !isDieAnim) {
			Die();
		}
	}

	public void Idle()
	{
		PlayAnim("Idle");
	}

	public void Eat()
	{
		PlayAnim("Eat");
	}

	public void Yarare()
	{
		PlayAnim("Yarare");
	}

	public void Die()
	{
		isDie = true;
		isDieAnim = true;
		PlayAnim("Die");
	}

	void PlayAnim(string state)
	{
		GetComponent<Animator>().Play(state);
	}
}
