using UnityEngine;

public class csMyInfo_ID : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Set once in Start from MYINFO, with no refresh afterwards.
		GetComponent<UILabel>().text = csMyInvenData.MYINFO.ID;
	}
}
