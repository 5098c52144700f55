/*
 * Shows the popup for a purchased functional item. PURCHASED_IDX must be set before ShowPopup,
 * which picks the icon and formatted text from it, and closing resets the index to 0.
 */
using UnityEngine;
using LitJson;

public class csPopupGainItem_Functional : csPopupBase
{
	// PRIVATE MEMBERS  //////////////////////////////////////////
	static int m_nIDX;

	Transform m_Child_ICO;
	Transform m_Child_Text;
	

	// PROPERTY //////////////////////////////////////////////////
	public static int PURCHASED_IDX
	{ set{ m_nIDX = value; } }


	// VIRTUAL FUNCTION ///////////////////////////////////////////
	public override void ShowPopup( GameObject objRcv )
	{
		base.ShowPopup( objRcv );	// 항상 최 상단에서 호출(가장먼저)

		if( m_Child_ICO == null ) m_Child_ICO	= transform.FindChild("bg").FindChild("inner_bg").FindChild("ico");
		if( m_Child_Text == null ) m_Child_Text	= transform.FindChild("bg").FindChild("inner_bg").FindChild("txt");

		// Index 1 uses the charming icon. Indices 2 and 3 share the potion icon and T_277, filled
		// with 1 or 3. Index 4 uses T_278 with 1. Other values leave both children unchanged.
		if( m_nIDX == 1 )
		{
			m_Child_ICO.GetComponent<UISprite>().spriteName		= "shoplist_charming";
			m_Child_Text.GetComponent<UILabel>().text				= csLanguageMng.GetText( "T_276" );
		}
		else if( m_nIDX == 2 || m_nIDX == 3 )
		{
			m_Child_ICO.GetComponent<UISprite>().spriteName		= "shoplist_potion";
			m_Child_Text.GetComponent<UILabel>().text				= string.Format( csLanguageMng.GetText( "T_277" ), m_nIDX == 2 ? 1 : 3 );
		}
		else if( m_nIDX == 4 )
		{
			m_Child_ICO.GetComponent<UISprite>().spriteName		= "shoplist_potion";
			m_Child_Text.GetComponent<UILabel>().text				= string.Format( csLanguageMng.GetText( "T_278" ), 1 );
		}
		
	}

	public override void ClickButton(string btname)	// 버튼 동작 컨트롤
	{
		if( btname.Contains("bt_close") )
		{
			m_nIDX = 0;
			ClosePopup();
		}
	}


}
