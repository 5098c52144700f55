/*
 * Fills the ranking row for the player's own entry from a csRankItem.st_Rank_Info. It keeps the
 * info for RANK_INFO and writes the rank, nickname and score labels under the Info child.
 */
using UnityEngine;
using LitJson;

public class csRankItem_MyInfo : MonoBehaviour
{
	// PRIVATE MEMBERS /////////////////////////////////////////////////////////
	csRankItem.st_Rank_Info m_RankInfo;

	// PROPERTY ////////////////////////////////////////////////////////////////
	public csRankItem.st_Rank_Info RANK_INFO
	{ get { return m_RankInfo; } }

	// PUBLIC FUNCTION /////////////////////////////////////////////////////////
	public void SetRankInfo( csRankItem.st_Rank_Info info )
	{
		m_RankInfo = info;
		
		Transform Child_Info = transform.FindChild("Info");

		// 순위 ///////////////////////////////////
		if( csPopupRank.RANK_KIND == csFlagDef.enRANK_KIND.SEASON )
		{
			// In season mode the rank rate goes on a second line, so rank 12 with rate 3.5 shows
			// as 12 and then (3.5%).
			Child_Info.FindChild("txt_rank").GetComponent<UILabel>().text 
				= m_RankInfo.m_nRank.ToString() + "\n(" + m_RankInfo.m_fRankRate + "%)";
		}
		else
		{
			Child_Info.FindChild("txt_rank").GetComponent<UILabel>().text 
				= m_RankInfo.m_nRank.ToString();
		}


		// 닉네임 ////////////////////////////////
		Child_Info.FindChild("txt_nick").GetComponent<UILabel>().text = m_RankInfo.m_StrNick;

		// 점수 //////////////////////////////////
		Child_Info.FindChild("txt_score").GetComponent<UILabel>().text = csNumericaDef.GetCoinsToText( m_RankInfo.m_dcPoints );
	}
}
