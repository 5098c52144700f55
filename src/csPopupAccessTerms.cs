/*
 * A terms popup whose two agreement flags reset on every show; OK closes it only once both flags
 * are true, while quit exits the application.
 */
using UnityEngine;

public class csPopupAccessTerms : csPopupBase 
{	
    bool m_bCheck1 = false;
    public bool CHECK_1
    { 	
    	get { return m_bCheck1; }
    	set { m_bCheck1 = value; }
    }
    
    bool m_bCheck2 = false;
    public bool CHECK_2 
    { 	
    	get { return m_bCheck2; }
    	set { m_bCheck2 = value; }
    }
    
    public override void ShowPopup(GameObject objRcv)
	{
		// Clearing both flags means agreement from an earlier showing never carries over.
		m_bCheck1 = false;
		m_bCheck2 = false;
		
		ShowPopupEx(objRcv, false);
	}

	public override void ClosePopup()
	{
		ClosePopupEx(false);
	}

    public override void ClickButton(string btname)
	{
		// Names are matched by substring.
		if ( btname.Contains("bt_quit") )
		{
			Application.Quit();
		}
		
		else if ( btname.Contains("bt_ok") && m_bCheck1 && m_bCheck2 ) 
		{
			ClosePopup();
		}
	}
}
