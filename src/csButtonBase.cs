using UnityEngine;

public class csButtonBase : MonoBehaviour {

	csSoundEffectMng	m_ComSEM;
	public string m_SND_Name_Click = "EFF_bt_click";		//	버튼을 누를 때 나는 소리 이름.

	// Use this for initialization
	protected void Start () {
		//	씬에 사운드 매니저가 있다면. (게임 씬의 경우.)
		if ( FindObjectOfType<csSoundEffectMng>() != null ) {
			m_ComSEM = FindObjectOfType<csSoundEffectMng>().GetComponent<csSoundEffectMng>();
		}
	}
	
	/// <summary>
	/// Retries the lookup while none is cached, so a manager created after Start still plays the
	/// click.
	/// </summary>
	protected void OnClick () {
		//	20151010, 사운드 매니저가 없다면 다시 찾아 본다. (건빌딩 씬의 (렙업 버튼) 때문에 STLvCG.StLV_INIT()이 작동하지 않을 때가 있다...)
		if ( m_ComSEM == null && FindObjectOfType<csSoundEffectMng>() != null ) {
			m_ComSEM = FindObjectOfType<csSoundEffectMng>().GetComponent<csSoundEffectMng>();
		}

		//	SOUND EFFECT.
		if ( m_ComSEM != null ) {
			// Clicks stay silent if the scene has no manager.
			m_ComSEM.PlaySound( m_SND_Name_Click, csFlagDef.en_SOUND_KIND.EFFECT );
		}
	}
}
