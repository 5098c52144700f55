/*
 * Shows a localized label, keyed by this object's name, only while the tie gauge is not full; the
 * label hides when the gauge reaches 100.
 */
using UnityEngine;

public class csMGRewardGoldNone : MonoBehaviour
{
	private csTieMiniGame		m_csComTieMGMng;
	private double				m_fNowCoins;
	
	void Start ()
	{
		GameObject	ObjTieMGMng = GameObject.Find( "TieMGMng" );
		if( ObjTieMGMng == null ) Debug.LogError( "TieMGMng is null", transform );
		m_csComTieMGMng = ObjTieMGMng.GetComponent<csTieMiniGame>();
		if( m_csComTieMGMng == null ) Debug.LogError( "csTieMiniGame is null", transform );
	}

	void Update ()
	{
		GetComponent<UILabel>().enabled = (m_csComTieMGMng.TieGauge == 100) ? false : true;


		if( GetComponent<UILabel>().enabled )
		{
			// The text is fetched again on every frame the label is visible.
			GetComponent<UILabel>().text = csLanguageMng.GetText( transform.name );
		}
	}
}
