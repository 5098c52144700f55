/*
 * Shows the banker count from the career info in the attached UILabel.
 */
using UnityEngine;

public class csMyInfo_BankerCount : MonoBehaviour 
{
	void Start () 
	{
		GetComponent<UILabel>().text = csMyInvenData.CAREER_INFO.BANKER.ToString();
	}
}
