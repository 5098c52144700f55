/*
 * Maps the On/Off buttons' bool to a card-open type for other players. This setter can only
 * produce SLIDE or AUTO.
 */
using UnityEngine;

public class csConfig_OtherBetType : MonoBehaviour 
{
	public void SetState(bool bState)
	{
		// bState
		// true : slide
		// false : auto
		csOption.SetCardOpenType_Other((bState == true) ? csFlagDef.en_OPT_CARD_OPEN.SLIDE : csFlagDef.en_OPT_CARD_OPEN.AUTO);
	}
}
