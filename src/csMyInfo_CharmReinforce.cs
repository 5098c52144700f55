/*
 * Shows BUFF_CHARM as an integer with "+" added when positive: 3 shows "+3", while 0 and -2 show
 * as they are.
 */
using UnityEngine;

public class csMyInfo_CharmReinforce : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		int nCharmRefi = (int)csMyInvenData.BUFF_CHARM;
		GetComponent<UILabel>().text = (nCharmRefi > 0) ? "+" + nCharmRefi.ToString() : nCharmRefi.ToString();
	}
}
