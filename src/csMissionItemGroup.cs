/*
 * Shows this mission group's Offset child only while csMissionManager.SELECTED_TAP matches the tab
 * given by the group's name. After each change it nudges the scroll camera back toward its start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class csMissionItemGroup : MonoBehaviour {

	private Transform	m_ObjMissionMng;
	private csMissionManager m_ComMng;
	private Transform	m_ObjGroup;
	
	private csFlagDef.en_MISSION_TAP m_enNowTap;
	private csFlagDef.en_MISSION_TAP m_enTap;

	// Use this for initialization
	void Start () 
	{
		m_ObjMissionMng		= GameObject.Find("MissionMng").transform;
		m_ComMng	= m_ObjMissionMng.GetComponent<csMissionManager>();
		// Only these two names set a tab; any other name keeps the enum's default value.
		switch(name)
		{
		case "Group_Items_Day":
			m_enTap = csFlagDef.en_MISSION_TAP.DAY;
			break;
		case "Group_Items_Cumulative":
			m_enTap = csFlagDef.en_MISSION_TAP.CUMULATIVE;
			break;
		}
		m_ObjGroup			= transform.FindChild("Offset");
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Compares against the last value seen, so the work runs once per tab change and not every
		// frame.
		if(csMissionManager.SELECTED_TAP != m_enNowTap)
		{
			m_enNowTap = csMissionManager.SELECTED_TAP;
			if(m_enTap == m_enNowTap)
			{
				m_ObjGroup.gameObject.SetActive(true);
			}
			else
			{
				m_ObjGroup.gameObject.SetActive(false);
			}
			StartCoroutine(Co_CamScrl_Reposition());
		}
	}

	IEnumerator Co_CamScrl_Reposition()
	{
		// Waits one frame so the group's new active state has taken effect before the camera is
		// moved.
		yield return null;
		GameObject cam = GameObject.Find("Cam_Scroll");
		if(cam != null)
		{
			// Makes up to three tries, each setting the camera's y to its x scale, matching the
			// viewport's fullSize to the source camera's orthographic size, and waiting for any
			// SpringPosition to settle plus 0.3 seconds. It stops once |y| is under three times
			// the scale, so a scale of 0.002 stops when |y| < 0.006.
			for(int i = 0; i < 3; i++)
			{
				float fYGap = cam.transform.localScale.x;
				cam.transform.localPosition = new Vector3(cam.transform.localPosition.x, fYGap, 0);
				cam.GetComponent<UIViewportEx>().fullSize = cam.GetComponent<UIViewportEx>().sourceCamera.orthographicSize;
				if(cam.GetComponent<SpringPosition>() != null)
				{
					while(cam.GetComponent<SpringPosition>().enabled)
					{
						yield return 0;
					}
				}
				yield return new WaitForSeconds(0.3f);
				if(Mathf.Abs(cam.transform.localPosition.y) < Mathf.Abs(fYGap * 3))
				{
					break;
				}
			}
		}
	}
}
