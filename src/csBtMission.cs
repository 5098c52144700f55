/*
 * Button that loads cumulative and then daily mission progress from the server before opening
 * Scene_Mission. Each list gets up to three requests, waiting on the shared csWWWiki reply flags.
 * A failure shows the network error popup and waits for it to close. The daily list is only
 * requested after the cumulative one succeeds, and the scene changes only when both succeed.
 */
using UnityEngine;
using System.Collections;

public class csBtMission : csButtonBase
{
	private bool m_bReqServ = false;

	void OnClick()
	{
		base.OnClick ();
		
		// m_bReqServ blocks a second request coroutine while one runs; base handling still runs on
		// every click.
		if (m_bReqServ == true) 
		{
			return;
		}

		m_bReqServ = true;
		StartCoroutine (Co_MissionList());
	}

	private IEnumerator Co_MissionList()
	{
		bool bSuccess = false;

		//누적
		for (int i = 0; i < 3; i++) 
		{
			// Type "1" asks for the cumulative list; the loop stops at the first S_OK reply.
			csLoginManager.ReqServ_MissionList(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, "1");
			
			while(csWWWiki.RECV == false)
			{
				yield return null;
			}
			
			if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
			{
				bSuccess = true;
				break;
			}
		}
		
		if(bSuccess == false)
		{
			FindObjectOfType<csPopupMng_Lobby>().ShowPopup (csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR, null);
			
			while(csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR)
			{
				yield return null;
			}
		}
		else
		{
			string[] rets = csWWWiki.RECV_VAL.Split('|');
			for(int i = 0; i < rets.Length; i++)
			{
				// Entries are key=index,progress,max; cumulative missions are stored at 6 plus the
				// server index, so server index 2 becomes 8, and the local max replaces the third
				// field.
				string[] val = rets[i].Split('=');
				if(val.Length == 2)
				{
					string[] val2 = val[1].Split(',');
					if (val2.Length == 3) 
					{
						int nIDX = 6 + int.Parse(val2[0]);
						long nNowProgress = int.Parse(val2[1]);
						long nMaxProgress = csMyInvenData.GetMissionInfo(csFlagDef.en_MISSION_TAP.CUMULATIVE, nIDX).nMaxProgress;

						// A progress of 1 marks the mission complete, so it is raised to the local
						// max.
						if (nNowProgress == 1) 
						{
							nNowProgress = nMaxProgress;
						}

						csMyInvenData.UpdateMissionProgress(csFlagDef.en_MISSION_TAP.CUMULATIVE
						                                    , nIDX, nNowProgress, nMaxProgress);
					}
				}
			}

			//일일
			bSuccess = false;
			for (int i = 0; i < 3; i++) 
			{
				csLoginManager.ReqServ_MissionList(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, "2");
				
				while(csWWWiki.RECV == false)
				{
					yield return null;
				}
				
				if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
				{
					bSuccess = true;
					break;
				}
			}
			
			if(bSuccess == false)
			{
				FindObjectOfType<csPopupMng_Lobby>().ShowPopup (csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR, null);
				
				while(csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR)
				{
					yield return null;
				}
			}
			else
			{
				rets = csWWWiki.RECV_VAL.Split('|');
				for(int i = 0; i < rets.Length; i++)
				{
					string[] val = rets[i].Split('=');
					if(val.Length == 2)
					{
						string[] val2 = val[1].Split(',');
						if (val2.Length == 3) 
						{
							// Daily entries use the server index and max as they are.
							int nIDX = int.Parse(val2[0]);
							int nNowProgress = int.Parse(val2[1]);
							int nMaxProgress = int.Parse(val2[2]);
							
							csMyInvenData.UpdateMissionProgress(csFlagDef.en_MISSION_TAP.DAY
							                                    , nIDX, nNowProgress, nMaxProgress);
						}
					}
				}

				FindObjectOfType<csLobbyManager>().SceneChange ("Scene_Mission");
			}
		}

		m_bReqServ = false;
	}
}
