/*
 * Each time the object is enabled, refills its popup list from the stored Google ID list.
 */
using UnityEngine;

public class csLoginIDDropBox : MonoBehaviour
{
	void OnEnable( )
	{
		GetComponent<UIPopupList>( ).items.Clear( );
		
		for ( int nCnt = 0; nCnt < csLoginManager.ARR_GOOGLE_ID.Count; ++nCnt )
			GetComponent<UIPopupList>( ).items.Add( (string) csLoginManager.ARR_GOOGLE_ID[ nCnt ] );
		
		// With more than four IDs the list opens above the control, otherwise below.
		GetComponent<UIPopupList>( ).position = csLoginManager.ARR_GOOGLE_ID.Count > 4 ? UIPopupList.Position.Above : UIPopupList.Position.Below;
	}
}
