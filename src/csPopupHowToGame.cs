/*
 * Holds the selected how-to-game tab, which the tab buttons and pages poll each frame. Showing the
 * popup resets the selection to PAGE_1. A button name containing 'tab', such as '3_tab', selects
 * tab 3. Closing scales the background down and notifies the receiver with PopupRcv.
 */
using UnityEngine;

public class csPopupHowToGame : csPopupBase {

	private csFlagDef.en_HOWTOGAME_TAB m_enSelTapHowToGame;
	private Transform m_ObjTouchBG;

	public csFlagDef.en_HOWTOGAME_TAB SELTAP_HOWTOGAME
	{
		get { return m_enSelTapHowToGame; }
	}

	public override void ClosePopup()
	{
		m_bOpen = false;

		this.PopupScaleDown(m_Obj_bg);

		if(m_ObjRcv)
			m_ObjRcv.SendMessage("PopupRcv");
	}

	public override void ShowPopup(GameObject objRcv)
	{
		m_enSelTapHowToGame = csFlagDef.en_HOWTOGAME_TAB.PAGE_1;

		base.ShowPopup(objRcv);
	}

	public override void ClickButton (string btname)
	{
		if(btname.Contains("bt_close"))
		{
			ClosePopup();
		}
		else if(btname.Contains("tab"))
		{
			int nHowToNum = int.Parse(btname.Replace("_tab", string.Empty));
			m_enSelTapHowToGame = (csFlagDef.en_HOWTOGAME_TAB)nHowToNum;
		}
	}
}
