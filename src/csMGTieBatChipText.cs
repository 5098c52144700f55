using UnityEngine;

public class csMGTieBatChipText : MonoBehaviour
{
	
	private string		m_StrOriText;
	private GameObject	m_ObjTieMGMng;
	private csTieMiniGame	m_csComTieMGMng;
	
	// Use this for initialization
	void Start ()
	{
		m_StrOriText = GetComponent<UILabel>().text;

		m_ObjTieMGMng = GameObject.Find( "TieMGMng" );
		if( m_ObjTieMGMng == null ) Debug.LogError( "TieMGMng is null", transform );
		
		m_csComTieMGMng = m_ObjTieMGMng.GetComponent<csTieMiniGame>();
		if( m_csComTieMGMng == null ) Debug.LogError( "csTieMiniGame is null", transform );

		// 첫 표시 (OnEnable 이 Start 보다 먼저 불린다)
		OnEnable();
	}

	/// <summary>
	/// Start has not run before the first OnEnable, so the null check skips the first enable and
	/// Start sets the text itself.
	/// </summary>
	void OnEnable()
	{
		if( GetComponent<UILabel>() != null && m_csComTieMGMng != null )
		{
			// Bet coins are multiplied by 1000 before formatting, e.g. 5 gives the text for 5000.
			GetComponent<UILabel>().text = m_StrOriText + "(" + csNumericaDef.GetCoinsToText( m_csComTieMGMng.BatCoins * 1000 ) + ")";
		}
	}
}
