/*
 * Parent-side handler that receives the type sent by the dealer-comment checkboxes and stores it
 * in csOption.DEALER_MENT.
 */
using UnityEngine;

public class csConfig_DealerMentType : MonoBehaviour
{
	public void SetState(csFlagDef.en_OPT_DEALER_MENT type)
	{
		csOption.DEALER_MENT = type;
	}
}
