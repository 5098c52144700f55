using UnityEngine;

/// <summary>
/// Swaps the season tab sprite to its selected look whenever the ranking kind changes.
/// </summary>
public class csRankTitle_Season : MonoBehaviour
{
	// PRIVATE MEMBERS /////////////////////////////////////////////////////////////////
	csFlagDef.enRANK_KIND m_enKind;

	// UNITY FUNCTION //////////////////////////////////////////////////////////////////
	void Start()
	{
		// NONE forces the sprite to be set on the first Update.
		m_enKind = csFlagDef.enRANK_KIND.NONE;
	}	
	void Update()
	{
		if( m_enKind != csPopupRank.RANK_KIND )	// Kind 가 변경되는 순간만 체크해서 Text 셋
		{
			m_enKind = csPopupRank.RANK_KIND;

			GetComponent<UISprite>().spriteName = (m_enKind == csFlagDef.enRANK_KIND.SEASON ? "rank_bar01" : "rank_bar02" );
		}
	}
}
