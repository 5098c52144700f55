/*
 * Waits three seconds after the scene starts, then loads Scene_Patch.
 */
using UnityEngine;
using System.Collections;


public class csGameLvLogoMng : MonoBehaviour {

	void Start () 
	{
		StartCoroutine(Co_SceneChange(3.0f));
	}
	IEnumerator Co_SceneChange(float fSec)
	{
		yield return new WaitForSeconds(fSec);
		Application.LoadLevel("Scene_Patch");
	}
}
