/*
 * Button that fetches the player's game history from the server, stores it in
 * csMyInvenData.CAREER_INFO and opens Scene_MyInfo. The request is sent up to three times, waiting
 * each time on the shared csWWWiki reply flags. On failure the network error popup is shown and
 * awaited, and the scene still changes with the career info unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class csBtMyInfo : csButtonBase
{
	private bool m_bServReq = false;

	void OnClick()
	{
		base.OnClick ();

		// m_bServReq allows one request coroutine at a time and is cleared just before the scene
		// change.
		if(m_bServReq == false)
		{
			m_bServReq = true;
			StartCoroutine (Co_ReqServGameCount ());
		}
	}

	private IEnumerator Co_ReqServGameCount()
	{
		bool bSuccess = false;

		for (int i = 0; i < 3; i++) 
		{
			csLoginManager.ReqServ_MemberGameCount(csMyInvenData.MYINFO.ID,
			                                       csMyInvenData.MYINFO.USER_TOKEN);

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

		if(bSuccess == true)
		{
			string[] rets = csWWWiki.RECV_VAL.Split('|');

			int nPBT_Cnt = 0;
			int nP = 0;
			int nB = 0;
			int nT = 0;

			int nP_Bat_Cnt = 0;
			int nP_Bat_Win = 0;
			int nP_Bat_Lose = 0;
			int nP_Bat_Tie = 0;
			float fP_Bat_Rate = 0;

			int nB_Bat_Cnt = 0;
			int nB_Bat_Win = 0;
			int nB_Bat_Lose = 0;
			int nB_Bat_Tie = 0;
			float fB_Bat_Rate = 0;
			
			int nT_Bat_Cnt = 0;
			int nT_Bat_Win = 0;
			int nT_Bat_Lose = 0;
			float fT_Bat_Rate = 0;

			// The reply is key=values entries split by '|'; keys are matched case-insensitively by
			// substring, and the first matching branch wins. Entries with the wrong field count
			// are skipped, so their values stay 0 when passed to SetInfo.
			for(int i = 0; i < rets.Length; i++)
			{
				string[] val = rets[i].Split('=');
				if(val.Length == 2)
				{
					if(val[0].ToLower ().Contains("total_his"))
					{
						string[] val2 = val[1].Split(',');
						if(val2.Length == 4)
						{
							nPBT_Cnt = int.Parse(val2[0]);
							nP = int.Parse(val2[1]);
							nB = int.Parse(val2[2]);
							nT = int.Parse(val2[3]);
						}
					}
					else if(val[0].ToLower ().Contains("p_his"))
					{
						string[] val2 = val[1].Split(',');
						if(val2.Length == 5)
						{
							nP_Bat_Cnt = int.Parse(val2[0]);
							nP_Bat_Win = int.Parse(val2[1]);
							nP_Bat_Lose = int.Parse(val2[2]);
							nP_Bat_Tie = int.Parse(val2[3]);
							// The invariant culture makes '.' the decimal separator whatever the
							// device locale.
							fP_Bat_Rate = float.Parse(val2[4], CultureInfo.InvariantCulture);
						}
					}
					else if(val[0].ToLower ().Contains("b_his"))
					{
						string[] val2 = val[1].Split(',');
						if(val2.Length == 5)
						{
							nB_Bat_Cnt = int.Parse(val2[0]);
							nB_Bat_Win = int.Parse(val2[1]);
							nB_Bat_Lose = int.Parse(val2[2]);
							nB_Bat_Tie = int.Parse(val2[3]);
							fB_Bat_Rate = float.Parse(val2[4], CultureInfo.InvariantCulture);
						}
					}
					else if(val[0].ToLower ().Contains("t_his"))
					{
						string[] val2 = val[1].Split(',');
						// The tie history has four fields with no tie count: count, wins, losses,
						// rate.
						if(val2.Length == 4)
						{
							nT_Bat_Cnt = int.Parse(val2[0]);
							nT_Bat_Win = int.Parse(val2[1]);
							nT_Bat_Lose = int.Parse(val2[2]);
							fT_Bat_Rate = float.Parse(val2[3], CultureInfo.InvariantCulture);
						}
					}
				}
			}

			csMyInvenData.CAREER_INFO.SetInfo(nPBT_Cnt, nP, nB, nT,
			                                  nP_Bat_Cnt, nP_Bat_Win, nP_Bat_Lose, nP_Bat_Tie, fP_Bat_Rate,
			                                  nB_Bat_Cnt, nB_Bat_Win, nB_Bat_Lose, nB_Bat_Tie, fB_Bat_Rate,
			                                  nT_Bat_Cnt, nT_Bat_Win, nT_Bat_Lose, fT_Bat_Rate);
		}
		else
		{
			FindObjectOfType<csPopupMng_Lobby>().ShowPopup (csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR, null);

			while(csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR)
			{
				yield return null;
			}
		}

		m_bServReq = false;
		
		FindObjectOfType<csLobbyManager>().SceneChange ("Scene_MyInfo");
		yield return null;
	}

}
