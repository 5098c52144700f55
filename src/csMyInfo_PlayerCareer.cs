/*
 * Fills the attached UILabel with text T_290, formatted with player bet count, wins, losses, ties
 * and win rate in that order.
 */
using UnityEngine;

public class csMyInfo_PlayerCareer : MonoBehaviour 
{
	void Start () 
	{
		GetComponent<UILabel>().text = System.String.Format(csLanguageMng.GetText("T_290"),
			csMyInvenData.CAREER_INFO.PLAYER_BAT_COUNT,
			csMyInvenData.CAREER_INFO.PLAYER_BAT_WIN,
			csMyInvenData.CAREER_INFO.PLAYER_BAT_LOSE,
			csMyInvenData.CAREER_INFO.PLAYER_BAT_TIE,
			csMyInvenData.CAREER_INFO.PLAYER_BAT_WIN_RATE);
	}
}
