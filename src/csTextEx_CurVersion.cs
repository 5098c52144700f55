/*
 * Replaces the text arguments with the total version from csUpdateInfo before the base class
 * builds the text.
 */
using UnityEngine;

public class csTextEx_CurVersion : csTextEx {

	protected override void SetText() 
	{	
        Clear_AddArgs(csUpdateInfo.VALUE_TOTAL_VERSION);

        base.SetText();
    }

}
