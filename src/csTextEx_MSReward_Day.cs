/*
 * Fills the text argument with the daily mission's reward count as plain digits. The index comes
 * from the grandparent's name, so Item_1 gives 1, and missing data leaves the arguments unchanged.
 */
using UnityEngine;

public class csTextEx_MSReward_Day : csTextEx {

	protected override void SetText()
	{
		int nIdx 		= int.Parse(transform.parent.parent.name.ToLower().Replace("item_",string.Empty));
		
		csMyInvenData.csMission info = csMyInvenData.GetMissionInfo(csFlagDef.en_MISSION_TAP.DAY, nIdx);
		if(info != null)
		{
			string str		= info.nRewardCnt.ToString();
			if ( str.Length > 0 )
			{
				Clear_AddArgs(str);
			}
		}
		
		base.SetText();
	}
}
