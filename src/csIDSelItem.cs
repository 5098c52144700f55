/*
 * Represents one row in the ID-selection list. The GameObject's name is the ID, and a click stores
 * it in csLoginManager.LOGIN_ID. Update resets all four UIButton state sprites only when LOGIN_ID
 * changes, giving the selected row "box_reddish" and every other row "box_check".
 */
using UnityEngine;

public class csIDSelItem : MonoBehaviour {

	private csPopupIDSelect		m_ComPopup;

	private Transform			m_ChildBG;

	private string				m_StrSelID;
	private string				m_StrMyID;

	// Use this for initialization
	void Start () {
		m_ComPopup = FindObjectOfType<csPopupIDSelect>();
		m_ChildBG = transform.FindChild("bg");
		m_StrMyID = name;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_StrSelID != csLoginManager.LOGIN_ID)
		{
			m_StrSelID = csLoginManager.LOGIN_ID;
			string	strSprite = string.Empty;
			if(m_StrSelID == m_StrMyID)
			{
				strSprite = "box_reddish";
			}
			else
			{
				strSprite = "box_check";
			}
			GetComponent<UIButton>().normalSprite = strSprite;
			GetComponent<UIButton>().hoverSprite = strSprite;
			GetComponent<UIButton>().pressedSprite = strSprite;
			GetComponent<UIButton>().disabledSprite = strSprite;
		}
	}

	void OnClick()
	{
		csLoginManager.LOGIN_ID = name;
	}
}
