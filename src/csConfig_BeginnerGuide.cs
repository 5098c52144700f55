/*
 * Parent-side handler that receives SetState from the On/Off buttons and stores the beginner-guide
 * flag in csOption.
 */
using UnityEngine;

public class csConfig_BeginnerGuide : MonoBehaviour
{
	public void SetState(bool bState)
	{
		csOption.BEGIN_GUIDE = bState;
	}
}
