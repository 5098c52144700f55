/*
 * Parent-side handler that receives SetState from the On/Off buttons and stores the effect-sound
 * flag in csOption.
 */
using UnityEngine;

public class csConfig_EffectSound : MonoBehaviour
{	
	public void SetState(bool bState)
	{
		csOption.EFFECT_SOUND = bState;
	}
}
