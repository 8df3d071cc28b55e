using UnityEngine;

/// <summary>
/// GuiManager holds a link to it and calls nothing on it.
/// </summary>
public class ColorChange : MonoBehaviour
{
}
