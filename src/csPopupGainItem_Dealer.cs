/*
 * Shows the popup for a purchased dealer. The caller stores the dealer index through PURCHASED_IDX
 * before ShowPopup, which picks the icon sprite and name text from it. Child references are found
 * once and then cached. Closing clears the index back to 0.
 */
using UnityEngine;
using LitJson;

public class csPopupGainItem_Dealer : csPopupBase
{
	// PRIVATE MEMBERS  //////////////////////////////////////////
	static int m_nIDX;

	Transform m_Child_ICO;
	Transform m_Child_Text;
	Transform m_Child_Name;
	

	// PROPERTY //////////////////////////////////////////////////
	public static int PURCHASED_IDX
	{ set{ m_nIDX = value; } }


	// VIRTUAL FUNCTION ///////////////////////////////////////////
	public override void ShowPopup( GameObject objRcv )
	{
		base.ShowPopup( objRcv );	// 항상 최 상단에서 호출(가장먼저)

		if( m_Child_ICO == null ) m_Child_ICO	= transform.FindChild("bg").FindChild("inner_bg").FindChild("ico");
		if( m_Child_Name == null ) m_Child_Name	= m_Child_ICO.FindChild("txt_name");
		if( m_Child_Text == null ) m_Child_Text	= transform.FindChild("bg").FindChild("inner_bg").FindChild("txt");

		// For index 3 this gives the sprite name btn_Deller3_01.
		string dealerStr = "btn_Deller" + m_nIDX + "_01";

		m_Child_ICO.GetComponent<UISprite>().spriteName		= dealerStr;
		m_Child_Text.GetComponent<UILabel>().text				= csLanguageMng.GetText( "T_275" );
		// Only indices 1 to 6 have a name; any other value leaves the name label as it was.
		switch(m_nIDX)
		{
		case 1:
			m_Child_Name.GetComponent<UILabel>().text = csLanguageMng.GetText( "T_2001" );
			break;
		case 2:
			m_Child_Name.GetComponent<UILabel>().text = csLanguageMng.GetText( "T_2002" );
			break;
		case 3:
			m_Child_Name.GetComponent<UILabel>().text = csLanguageMng.GetText( "T_2003" );
			break;
		case 4:
			m_Child_Name.GetComponent<UILabel>().text = csLanguageMng.GetText( "T_2004" );
			break;
		case 5:
			m_Child_Name.GetComponent<UILabel>().text = csLanguageMng.GetText( "T_2005" );
			break;
		case 6:
			m_Child_Name.GetComponent<UILabel>().text = csLanguageMng.GetText( "T_2006" );
			break;
		}
		
	}

	public override void ClickButton(string btname)	// 버튼 동작 컨트롤
	{
		if( btname.Contains("bt_close") )
		{
			// With the static index cleared, a later show without a new purchase matches no name
			// case.
			m_nIDX = 0;
			ClosePopup();
		}
	}


}
