// Stand-in of the Amplify Color camera effect (colour grading by LUT): it holds the settings the
// scripts set and renders nothing.
using UnityEngine;

public class AmplifyColorEffect : MonoBehaviour
{
	public Texture LutTexture;
	public Texture LutBlendTexture;
	public float BlendAmount;
}
