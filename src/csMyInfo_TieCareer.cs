/*
 * Formats text T_291 with tie bet count, wins, losses and win rate, four values in all with no tie
 * field.
 */
using UnityEngine;

public class csMyInfo_TieCareer : MonoBehaviour 
{
	void Start () 
	{
		GetComponent<UILabel>().text = System.String.Format(csLanguageMng.GetText("T_291"),
			csMyInvenData.CAREER_INFO.TIE_BAT_COUNT,
			csMyInvenData.CAREER_INFO.TIE_BAT_WIN,
			csMyInvenData.CAREER_INFO.TIE_BAT_LOSE,
			csMyInvenData.CAREER_INFO.TIE_BAT_WIN_RATE);
	}
}
