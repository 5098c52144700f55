/*
 * Parent-side handler that receives SetState from the On/Off buttons and stores the charm-movie
 * effect flag in csOption.
 */
using UnityEngine;

public class csConfig_CharmMovie : MonoBehaviour
{
	public void SetState(bool bState)
	{
		csOption.EFFECT_CHARM_MOVIE = bState;
	}
}
