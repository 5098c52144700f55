/*
 * Parent-side handler that receives SetState from the On/Off buttons and stores the line-tip flag
 * in csOption.
 */
using UnityEngine;

public class csConfig_LineTip : MonoBehaviour
{
	public void SetState(bool bState)
	{
		csOption.LINE_TIP = bState;
	}
}
