/*
 * Moves a marker to the column of the selected card-open type for the player's own cards. Start
 * places it once, and Update repositions it only when csOption.CARD_OPEN_TYPE_ME changes.
 */
using UnityEngine;

public class csConfig_FocusMyBet : MonoBehaviour 
{
	csFlagDef.en_OPT_CARD_OPEN m_enOpen;
	
	// Use this for initialization
	void Start () 
	{
		m_enOpen = csOption.CARD_OPEN_TYPE_ME;
		ChangePos();		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(m_enOpen != csOption.CARD_OPEN_TYPE_ME)
		{
			m_enOpen = csOption.CARD_OPEN_TYPE_ME;
			ChangePos();
		}
	}

	void ChangePos()
	{
		// Columns are 200 units apart: AUTO at x 623, SLIDE at 823, ANI_3D at 1023. Any other
		// value leaves the marker where it is.
		switch(m_enOpen)
		{
		case csFlagDef.en_OPT_CARD_OPEN.AUTO:
			transform.localPosition = new Vector3(623.0f, -144.0f, 0);
			break;
		case csFlagDef.en_OPT_CARD_OPEN.SLIDE:
			transform.localPosition = new Vector3(823.0f, -144.0f, 0);
			break;
		case csFlagDef.en_OPT_CARD_OPEN.ANI_3D:
			transform.localPosition = new Vector3(1023.0f, -144.0f, 0);
			break;
		}
	}
}
