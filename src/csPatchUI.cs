/*
 * Polls the patch manager every frame and copies its total and part state text and its part
 * progress onto on-screen labels and a progress bar.
 */
using UnityEngine;



public class csPatchUI : MonoBehaviour 
{
	csPatchManager			m_ComMng = null;

	UISlider				m_ComSlider_Total = null;
	UIProgressBar			m_ComProgress_Part = null;
	
	UILabel					m_ComLabel_State_Part = null;
	UILabel					m_ComLabel_State_Total = null;

	/// <summary>
	/// Looks up each component by scene object name, so a missing or renamed object makes Find
	/// return null and the GetComponent call throw.
	/// </summary>
	void Start()
	{
		m_ComMng = GameObject.Find("PatchMng").GetComponent<csPatchManager>();
		m_ComLabel_State_Total = GameObject.Find("txt_state_total").GetComponent<UILabel>() ;
		m_ComLabel_State_Part = GameObject.Find("txt_state_part").GetComponent<UILabel>() ;
		m_ComProgress_Part = GameObject.Find("progress").GetComponent<UIProgressBar>() ;				
	}
	
	void Update()
	{
		m_ComLabel_State_Total.text = m_ComMng.TOTAL_STATE;
		m_ComLabel_State_Part.text = m_ComMng.PART_STATE;
		m_ComProgress_Part.value = m_ComMng.PART_PROGRESS;
	}
}
