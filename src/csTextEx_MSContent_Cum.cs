/*
 * Fills the text argument with the cumulative mission's maximum progress, formatted by
 * csNumericaDef.GetCoinsToText. The index comes from the grandparent's name, so Item_4 gives 4,
 * and missing mission data leaves the arguments as they were.
 */
using UnityEngine;

public class csTextEx_MSContent_Cum : csTextEx {

	protected override void SetText()
	{
		int nIdx 		= int.Parse(transform.parent.parent.name.ToLower().Replace("item_",string.Empty));
		
		csMyInvenData.csMission info = csMyInvenData.GetMissionInfo(csFlagDef.en_MISSION_TAP.CUMULATIVE, nIdx);
		if(info != null)
		{
			string str		= info.nMaxProgress.ToString();
			if ( str.Length > 0 )
			{
				Clear_AddArgs(csNumericaDef.GetCoinsToText(decimal.Parse(str)));
			}
		}
		
		base.SetText();
	}
}
