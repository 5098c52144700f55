/*
 * Parent-side handler that receives SetState from the On/Off buttons and stores the vibrate flag
 * in csOption.
 */
using UnityEngine;

public class csConfig_Vibrate : MonoBehaviour
{
	public void SetState(bool bState)
	{
		csOption.VIBRATE = bState;
	}
}
