/*
 * Asks the server for the roulette state when clicked, stores the remaining free spin count, and
 * opens the roulette popup. If the request fails it opens the network error popup instead.
 * m_bReqServ makes clicks do nothing until the coroutine finishes.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 룰렛 버튼
/// </summary>
public class csBtRoulette : csButtonBase
{
	// 서버 처리 중인지 체크
	bool m_bReqServ = false;

	// childes 포함한 모든 오브젝트들 Click
	void OnClick()
	{
		base.OnClick();

		// Clicks that arrive during a request are dropped.
		if (m_bReqServ)
		{
			return;
		}

		m_bReqServ = true;

		StartCoroutine(Co_RouletteCheck());

	}

	IEnumerator Co_RouletteCheck()
	{
		csLoginManager.ReqServ_RouletteCheck(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);

		while (!csWWWiki.RECV)
		{
			yield return null;
		}

		if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			string[] rets = csWWWiki.RECV_VAL.Split('|');   //buffer split 데이터 자르기
			for (int i = 0; i < rets.Length; ++i)
			{
				// The reply is a '|' separated list of key=value pairs, and any key containing
				// "remain_count" sets the free roulette count.
				string[] val = rets[i].Split('=');			//data split
				if (val.Length == 2)
				{
					if (val[0].ToLower().Contains("remain_count"))
					{
						csMyInvenData.FreeRouletteCnt = int.Parse(val[1]);
					}
				}
			}

			// The popup manager is found by the object name "PopupMng", unlike the rank button,
			// which searches by type.
			csPopupMng_Lobby popUP = UnityEngine.GameObject.Find("PopupMng").GetComponent<csPopupMng_Lobby>();
			popUP.ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.ROULETTE);
		}
		else
		{
			csPopupMng_Lobby popUP = UnityEngine.GameObject.Find("PopupMng").GetComponent<csPopupMng_Lobby>();
			popUP.ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR);
		}

		m_bReqServ = false;
	}
}
