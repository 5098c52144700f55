/*
 * Fills the text argument with the daily mission's maximum progress as plain digits. The index
 * comes from the grandparent's name, so item_2 gives 2, and missing mission data leaves the
 * arguments as they were.
 */
using UnityEngine;

public class csTextEx_MSContent_Day : csTextEx {

	protected override void SetText()
	{
		int nIdx 		= int.Parse(transform.parent.parent.name.ToLower().Replace("item_",string.Empty));

		csMyInvenData.csMission info = csMyInvenData.GetMissionInfo(csFlagDef.en_MISSION_TAP.DAY, nIdx);
		if(info != null)
		{
			string str		= info.nMaxProgress.ToString();
			if ( str.Length > 0 )
			{
				Clear_AddArgs(str);
			}
		}
		
		base.SetText();
	}
}
