using UnityEngine;

public class csMyInfo_TieCount : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Set once in Start, so the label shows the tie count from when it was created.
		GetComponent<UILabel>().text = csMyInvenData.CAREER_INFO.TIE.ToString();
	}
}
