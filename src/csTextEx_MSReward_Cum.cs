/*
 * Fills the text argument with the reward count of the cumulative mission whose index is read from
 * the grandparent's name, such as Item_5 giving 5; missing data leaves the arguments as they were.
 */
using UnityEngine;

public class csTextEx_MSReward_Cum : csTextEx {

	protected override void SetText()
	{
		int nIdx 		= int.Parse(transform.parent.parent.name.ToLower().Replace("item_",string.Empty));
		string str 		= string.Empty; 
		csMyInvenData.csMission info = csMyInvenData.GetMissionInfo(csFlagDef.en_MISSION_TAP.CUMULATIVE, nIdx);
		if(info != null)
		{
			// Game chip rewards are formatted through GetCoinsToText, and every other reward kind
			// shows plain digits.
			if(info.enReward == csFlagDef.MISSION_REWARD_KIND.GAMECHIP)
			{
				str += csNumericaDef.GetCoinsToText((decimal)csMyInvenData.GetMissionInfo(
					csFlagDef.en_MISSION_TAP.CUMULATIVE, nIdx).nRewardCnt);
			}
			else
			{
				str += csMyInvenData.GetMissionInfo(csFlagDef.en_MISSION_TAP.CUMULATIVE, 
				                                   nIdx).nRewardCnt.ToString();
			}
			if ( str.Length > 0 )
			{
				Clear_AddArgs(str);
			}
		}
		
		base.SetText();
	}
}
