/*
 * Supplies the stored Google ID count as the argument for the base text formatting.
 */
using UnityEngine;

public class csLoginIDSelectText : csTextEx
{
	protected override void SetText()
	{
		Clear_AddArgs( csLoginManager.ARR_GOOGLE_ID.Count.ToString( ) );
		
		base.SetText();
	}
}
