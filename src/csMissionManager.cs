using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Holds the selected mission tab as a static, so the choice lasts across scene loads.
/// </summary>
public class csMissionManager : MonoBehaviour {

	private static csFlagDef.en_MISSION_TAP	m_enSelTap;

	public static csFlagDef.en_MISSION_TAP SELECTED_TAP
	{
		get{return m_enSelTap;}
		set{m_enSelTap = value;}
	}

	// Use this for initialization
	void Start () 
	{
		// NONE means no tab was chosen yet, so it defaults to DAY; an earlier choice is kept.
		m_enSelTap = m_enSelTap == csFlagDef.en_MISSION_TAP.NONE ? csFlagDef.en_MISSION_TAP.DAY : m_enSelTap;
	}

	public void SceneChange(string StrScene)
	{
		StartCoroutine(Co_SceneChange(StrScene));
	}
	IEnumerator Co_SceneChange(string StrSceneName)
	{
		// The short delay lets the click feedback play before the scene unloads.
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel(StrSceneName);
	}
}
