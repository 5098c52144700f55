/*
 * A tab button that writes its tab into csMissionManager.SELECTED_TAP when clicked, and restyles
 * itself in Update whenever that shared value changes.
 */
using UnityEngine;
using LitJson;

public class csMissionTab : csButtonBase {

	private Transform	m_ObjMissionMng;
	private csMissionManager m_ComMng;

	private csFlagDef.en_MISSION_TAP m_enNowTap;
	private csFlagDef.en_MISSION_TAP m_enTap;

	// Use this for initialization
	void Start () 
	{
		base.Start();
		m_ObjMissionMng	= GameObject.Find("MissionMng").transform;
		m_ComMng 		= m_ObjMissionMng.GetComponent<csMissionManager>();
		// Names other than tap_day and tap_cumulative leave m_enTap at the enum default.
		switch(name)
		{
		case "tap_day":
			m_enTap = csFlagDef.en_MISSION_TAP.DAY;
			break;
		case "tap_cumulative":
			m_enTap = csFlagDef.en_MISSION_TAP.CUMULATIVE;
			break;
		}
	}
	
	void OnClick()
	{
		base.OnClick();
		csMissionManager.SELECTED_TAP = m_enTap;
	}

	// Update is called once per frame
	void Update () 
	{
		if(csMissionManager.SELECTED_TAP != m_enNowTap)
		{
			m_enNowTap = csMissionManager.SELECTED_TAP;
			// The selected tab turns off its collider so it cannot be clicked again, and shows the
			// 02 sprite. The other tab gets its collider back and the plain sprite.
			if(m_enTap == m_enNowTap)
			{
				GetComponent<BoxCollider>().enabled	= false;
				GetComponent<UISprite>().spriteName	= m_enTap == csFlagDef.en_MISSION_TAP.DAY ?
					"btn_green02" : "btn_blue02";
			}
			else
			{
				GetComponent<BoxCollider>().enabled	= true;
				GetComponent<UISprite>().spriteName	= m_enTap == csFlagDef.en_MISSION_TAP.DAY ?
					"btn_green" : "btn_blue";
			}
		}
	}
}
