/*
 * Parent-side handler that receives the type from the card-open checkboxes and stores it through
 * SetCardOpenType_Me.
 */
using UnityEngine;

public class csConfig_MyBetType : MonoBehaviour
{
	public void SetState(csFlagDef.en_OPT_CARD_OPEN type)
	{
		csOption.SetCardOpenType_Me(type);
	}
}
