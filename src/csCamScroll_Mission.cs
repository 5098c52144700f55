using UnityEngine;

/// <summary>
/// Holds a tab field and empty Start and Update methods.
/// </summary>
public class csCamScroll_Mission : MonoBehaviour {

	private csFlagDef.en_MISSION_TAP m_enSelTap;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
