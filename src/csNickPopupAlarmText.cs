/*
 * Blanks the label on each enable; SetText later replaces its text.
 */
using UnityEngine;

public class csNickPopupAlarmText : MonoBehaviour
{
	void OnEnable()
	{
		GetComponent<UILabel>().text = string.Empty;
	}

	public void SetText(string StrText)		
	{
		GetComponent<UILabel>().text = StrText;
	}

}
