/*
 * Parent-side handler that receives SetState from the On/Off buttons and stores the
 * background-sound flag in csOption.
 */
using UnityEngine;

public class csConfig_BGSound : MonoBehaviour
{
	public void SetState(bool bState)
	{
		csOption.BG_SOUND = bState;
	}
}
