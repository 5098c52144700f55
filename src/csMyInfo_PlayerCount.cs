/*
 * Shows the player count from the career info in the attached UILabel.
 */
using UnityEngine;

public class csMyInfo_PlayerCount : MonoBehaviour 
{
	void Start () 
	{
		GetComponent<UILabel>().text = csMyInvenData.CAREER_INFO.PLAYER.ToString();
	}
}
