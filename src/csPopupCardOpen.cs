/*
 * Runs the card-open option popup and its checkbox marks. Clicking a box writes the matching
 * option, and each checkbox polls that option every frame, showing its check only when the option
 * equals its own value. OK closes the popup and waits for lobby popups to clear. It then sends the
 * room type if a baccarat room is chosen, shows a random line tip and loads the game scene.
 */
using UnityEngine;
using System.Collections;

public class csOpenCardCheckBox : csBtPopup
{
	private csFlagDef.en_OPT_CARD_OPEN m_enType;
	private int m_nNum = 0;

	private Transform m_ChildCheckBox;
	
	void Start () {
		m_ChildCheckBox = transform.FindChild("check");
	}
	
	void Update () {
		// An m_nNum of 0 means not yet set up: on the first frame the number is parsed from a name
		// like 'bt_checkbox2', and the check is drawn once.
		if(m_nNum == 0)
		{
			m_nNum = int.Parse(transform.name.Replace("bt_checkbox", string.Empty));
			m_enType = csOption.CARD_OPEN_TYPE_ME;
			ChangeSprite();
		}
		else
		{
			if(m_enType != csOption.CARD_OPEN_TYPE_ME)
			{
				m_enType = csOption.CARD_OPEN_TYPE_ME;
				ChangeSprite();
			}
		}
	}
	
	private void ChangeSprite()
	{
		bool bShow = false;

		// Box 1 matches AUTO, 2 SLIDE and 3 ANI_3D, the same mapping ClickButton uses; any other
		// number never shows a check.
		if(m_nNum == 1)
		{
			if(m_enType == csFlagDef.en_OPT_CARD_OPEN.AUTO) // 0
				bShow = true;
		}
		else if(m_nNum == 2)
		{
			if(m_enType == csFlagDef.en_OPT_CARD_OPEN.SLIDE)
				bShow = true;
		}
		else if(m_nNum == 3)
		{
			if(m_enType == csFlagDef.en_OPT_CARD_OPEN.ANI_3D)
				bShow = true;
		}
		
		m_ChildCheckBox.gameObject.SetActive(bShow);
	}
}






public class csPopupCardOpen : csPopupBase {

	public override void ClickButton(string btname)
	{
		if(btname.Contains("bt_close"))
		{
			csPatchManager.SaveConfigInfo();
			ClosePopup();
		}
		else if(btname.Contains("bt_checkbox"))
		{
			switch(btname)
			{
			case "bt_checkbox1" :
				csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.AUTO);
				break;

			case "bt_checkbox2" :
				csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.SLIDE);
				break;

			case "bt_checkbox3" :
				csOption.SetCardOpenType_Me(csFlagDef.en_OPT_CARD_OPEN.ANI_3D);
				break;
			}
		}
		else if(btname.Contains("bt_ok"))
		{
			ClosePopup();
			StartCoroutine(Co_ShowPopupLineTip());
		}
	}

	private IEnumerator Co_ShowPopupLineTip()
	{
		while(csPopupMng_Lobby.POPUP_KIND != csFlagDef.en_LOBBY_POPUP_KIND.NONE)
		{
			yield return null;
		}

		if(csInGameManager.BACCARAT_ROOM != csFlagDef.en_BACCARATROOM.NONE)
		{
			string StrType = string.Empty;
			// MIDDLE sends 'MB' and LARGE sends 'LB'; any other non-NONE room leaves the type
			// empty.
			if(csInGameManager.BACCARAT_ROOM == csFlagDef.en_BACCARATROOM.MIDDLE)
				StrType = "MB";
			else if(csInGameManager.BACCARAT_ROOM == csFlagDef.en_BACCARATROOM.LARGE)
				StrType = "LB";
			
			bool bSuccessRcv = false;
			// Up to 3 tries are made. If all fail, a network error popup is shown, and the flow
			// continues once it closes.
			for(int i=0; i<3; ++i)
			{
				csLoginManager.ReqServ_RoomType(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, StrType);
				while(!csWWWiki.RECV) { yield return null; }
				
				if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
				{
					bSuccessRcv = true;
					break;
				}
			}
			
			if(!bSuccessRcv)
			{
				csPopupMng_Lobby ComPopupMng = FindObjectOfType<csPopupMng_Lobby>();
				ComPopupMng.ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR, null);
				
				while(csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR)
				{
					yield return null;
				}
			}
		}

		// The int upper bound of Random.Range is exclusive, so with 10 tips this picks 1 to 10.
		csText_GameTip.TIP_IDX = Random.Range(1, csLineTipMng.GetTipTotalCount() + 1);
		csPopupMng_Lobby ComPopupMng_Lobby = FindObjectOfType<csPopupMng_Lobby>();
		ComPopupMng_Lobby.ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.LINETIP, null);
		yield return new WaitForSeconds(0.5f);
		// The scene change waits until the lobby reports the tip popup as current.
		while(csPopupMng_Lobby.POPUP_KIND != csFlagDef.en_LOBBY_POPUP_KIND.LINETIP)
		{
			yield return null;
		}
		
		FindObjectOfType<csLobbyManager>().SceneChange("Scene_InGame");
	}
}
