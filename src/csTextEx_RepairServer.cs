/*
 * Fills the text's argument with a static repair-time string set before display.
 */
using UnityEngine;

public class csTextEx_RepairServer : csTextEx
{
	// 점검 시간
	static string m_StrRepairTime;
	public static string REPAIR_TIME_ARG { set { m_StrRepairTime = value; } }

	// 인자
	protected override void SetText()
	{
		Clear_AddArgs(m_StrRepairTime);
		base.SetText();
	}
}
