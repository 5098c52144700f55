using UnityEngine;

public class csMyInfo_GameCount : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Set once in Start, so the label shows the game count from when it was created.
		GetComponent<UILabel>().text = csMyInvenData.CAREER_INFO.GAMES.ToString();
	}
}
