/*
 * Fills an NGUI UILabel with localized text each time the object is enabled, and empties it on
 * disable. The GameObject's name is the lookup key for csLanguageMng.
 */
using UnityEngine;

public class csText : MonoBehaviour
{
	void OnEnable()
	{
		SetText();
	}

	void OnDisable()
	{
		// Clearing on disable makes the next enable fetch the text again.
		ClearText();
	}


	protected virtual void SetText()
	{
		GetComponent<UILabel>().text = csLanguageMng.GetText(gameObject.name);
	}	

	protected virtual void ClearText()
	{
		GetComponent<UILabel>().text = string.Empty;
	}	
}
