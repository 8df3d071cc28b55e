// Stand-in of the ADFURIKUN native ad component: no ad network here, so each call prints what
// the ad would do and keeps its state.
using UnityEngine;

public class AdfurikunSampleC : MonoBehaviour
{
	public string State = "none";

	public void SetSet()
	{
		SetState("loaded");
	}

	public void SetPlay()
	{
		SetState("shown");
	}

	public void SetHide()
	{
		SetState("hidden");
	}

	public void Setdispose()
	{
		SetState("disposed");
	}

	void SetState(string state)
	{
		State = state;
		Debug.Log("ad: native ad " + state);
	}
}
