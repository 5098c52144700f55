/*
 * Label that shows a tip chosen by the static TIP_IDX. It replaces the language lookup with
 * csLineTipMng. It still clears its arguments and text on disable through csTextEx.
 */
using UnityEngine;

public class csText_GameTip : csTextEx
{
	/// <summary>
	/// Static, so all tip labels share one index, and each reads it when it is enabled.
	/// </summary>
	static int m_nTipIDX;
	public static int TIP_IDX
	{
		get { return m_nTipIDX; }
		set
		{
			m_nTipIDX = value;
		}
	}

	protected override void SetText()
	{
		// Index 3 gives key "T_3", shown as "TIP : " followed by that text.
		string strTip = "TIP : " +  csLineTipMng.GetText("T_" +m_nTipIDX.ToString());
		GetComponent<UILabel>().text = strTip;
	}
}
