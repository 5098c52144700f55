/*
 * Holds one ranking entry and shows its rank, points and nickname on the row's labels. SetRankInfo
 * only stores the entry, and the labels are filled once in Start. The entry must therefore be set
 * before Start runs, as the list code does right after instantiating, and later calls leave the
 * text unchanged.
 */
using UnityEngine;

public class csRankItem : MonoBehaviour {
	public struct st_Rank_Info
	{
		public st_Rank_Info(int nIDX, int nRank, float fRankRate, string StrNick, decimal dcPoints)
		{
			m_nIDX		= nIDX;
			m_nRank 	= nRank;
			m_StrNick	= StrNick;
			m_dcPoints	= dcPoints;
			m_fRankRate		= fRankRate;
		}
		
		public int m_nIDX;
		public int m_nRank;
		public string m_StrNick;
		public decimal m_dcPoints;
		public float m_fRankRate;
	}

	csRankItem.st_Rank_Info m_RankInfo;
	public csRankItem.st_Rank_Info RANK_INFO
	{
		get{ return m_RankInfo;}
	}

	void Start()
	{
		Transform tranInfo = transform.FindChild("Info");
		UILabel label_Rank = tranInfo.FindChild("txt_rank").GetComponent<UILabel>();
		label_Rank.text = m_RankInfo.m_nRank.ToString();

		UILabel label_Point = tranInfo.FindChild("txt_score").GetComponent<UILabel>();
		label_Point.text = csNumericaDef.GetCoinsToText(m_RankInfo.m_dcPoints);

		UILabel label_Nick = tranInfo.FindChild("txt_nick").GetComponent<UILabel>();
		label_Nick.text = m_RankInfo.m_StrNick;
	}

	public void SetRankInfo(csRankItem.st_Rank_Info info)
	{
		m_RankInfo = info;
	}

}
