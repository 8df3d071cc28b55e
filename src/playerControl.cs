using UnityEngine;

/// <summary>
/// The dragon "DefaultDragon": it is beaten the way the other monsters are.
/// </summary>
public class playerControl : MonsterControll
{
}
