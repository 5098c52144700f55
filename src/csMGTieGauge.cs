/*
 * Mirrors the mini-game's tie gauge as a radial fill with percent text, and animates each change
 * from the current fill to the new value.
 */
using UnityEngine;
using System.Collections;

public class csMGTieGauge : MonoBehaviour
{
	private int		m_nTieGauge;
	private UISprite	m_ComSp;
	private csTieMiniGame	m_csComTieMG;
	private Transform	m_ObjTxt;

	void Start ()
	{
		m_ComSp = GetComponent<UISprite>();
		if( m_ComSp == null ) Debug.LogError( "UISprite is null", transform );

		GameObject	ObjTieMGMng = GameObject.Find( "TieMGMng" );
		if( ObjTieMGMng == null ) Debug.LogError( "TieMGMng is null", transform );
		
		m_csComTieMG = ObjTieMGMng.GetComponent<csTieMiniGame>();
		if( m_csComTieMG == null ) Debug.LogError( "csTieMiniGame is null", transform );

		m_ObjTxt = transform.FindChild( "txt" );
		if( m_ObjTxt == null ) Debug.LogError( "txt is null", transform );

		Reset();
	}

	/// <summary>
	/// Start calls this once the components are found, so the fill and the text both begin at zero.
	/// </summary>
	private void Reset()
	{
		m_nTieGauge = 0;
		m_ComSp.fillAmount = 0.0f;

		m_ObjTxt.GetComponent<UILabel>().text = "0%";
	}

	void Update ()
	{
		if( m_nTieGauge != m_csComTieMG.TieGauge )
		{
			// A new change stops the older coroutine, which would keep moving the same fill amount.
			StopAllCoroutines();
			StartCoroutine( Co_ChangeGauge( m_nTieGauge, m_csComTieMG.TieGauge ) );

			m_nTieGauge		= m_csComTieMG.TieGauge;
		}
	}
	
	private IEnumerator Co_ChangeGauge( int nFrom, int nTo )
	{
		// The fill moves 0.04 per 0.05 seconds from wherever it is now; nFrom only sets the
		// direction. For example, 0 to 50 takes 13 steps to reach 0.52, then clamps to 0.5.
		float 		fPerChangeVal	= 0.04f;
		// When decreasing, the fill steps down until it is at or below the target.
		if( nFrom > nTo )	fPerChangeVal *= -1.0f;
			
		float 		fToPos	= nTo * 0.01f;

		while( true )
		{
			m_ComSp.fillAmount += fPerChangeVal;
			yield return new WaitForSeconds( 0.05f );
			if( ( fPerChangeVal > 0 && m_ComSp.fillAmount >= fToPos ) || ( fPerChangeVal < 0 && m_ComSp.fillAmount <= fToPos ) )
			{
				m_ComSp.fillAmount = fToPos;
				break;
			}
		}

		// The percent text changes only when the animation ends.
		m_ObjTxt.GetComponent<UILabel>().text = nTo.ToString() + "%";
	}
}
