/*
 * Writes the ranking period label. The static start and end times are set from outside, and the
 * label is rewritten only when csPopupRank.RANK_KIND changes.
 */
using UnityEngine;

public class csRankPeriodText : MonoBehaviour
{
	// PRIVATE MEMBERS ///////////////////////////////////////////////////////////////
	csFlagDef.enRANK_KIND m_enKind;
	static System.DateTime m_dtTime_Start;
	static System.DateTime m_dtTime_End;

	// PROPERTY //////////////////////////////////////////////////////////////////////
	public static System.DateTime TIME_START
	{ set { m_dtTime_Start = value; } }
	public static System.DateTime TIME_END
	{ set { m_dtTime_End = value; } }

	// UNITY FUNCTION ////////////////////////////////////////////////////////////////
	void Start()
	{
		// Starting from NONE makes the first Update write the label, unless the rank kind is also
		// NONE.
		m_enKind = csFlagDef.enRANK_KIND.NONE;
	}
	void Update()
	{
		if( m_enKind != csPopupRank.RANK_KIND )	// Kind 가 변경되는 순간만 체크해서 Text 셋
		{
			m_enKind = csPopupRank.RANK_KIND;

			if( m_enKind == csFlagDef.enRANK_KIND.SEASON )
			{
				// T_240 receives eight values: year, month, day and short time for the start, then
				// the same for the end.
				GetComponent<UILabel>().text = 
					string.Format(
					csLanguageMng.GetText( "T_240" ),
					m_dtTime_Start.Year, m_dtTime_Start.Month, m_dtTime_Start.Day, m_dtTime_Start.ToShortTimeString(),
					m_dtTime_End.Year, m_dtTime_End.Month, m_dtTime_End.Day, m_dtTime_End.ToShortTimeString() );
			}
			else
			{
				GetComponent<UILabel>().text = csLanguageMng.GetText( "T_318" );
			}
		}
	}
}
