/*
 * Fetches two season ranking lists from the server when clicked, fills the two rank groups, and
 * then opens the rank popup. The coroutine sends the total-ranking request, waits on the receive
 * flag, and parses the reply. Only if that succeeds does it send the max-ranking request and parse
 * that reply the same way. A reply is split on '|' into records and each record on ',' into
 * key=value pairs: the first record holds the season period, the second the player's own entry,
 * and the rest the list entries. m_bReqServ blocks repeated clicks until the whole sequence ends.
 */
using System.Collections;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

public class csBtRank : csButtonBase
{
	// 서버 처리 중인지 체크
	bool m_bReqServ = false;

	// childes 포함한 모든 오브젝트들 Click
	void OnClick()
	{
		base.OnClick();

		// A click while a fetch is running is dropped; the flag is cleared only at the very end of
		// Co_ReqServ.
		if (m_bReqServ)
		{
			return;
		}

		m_bReqServ = true;

		StartCoroutine(Co_ReqServ());

	}

	/// <summary>
	/// Reads each reply from the static fields csWWWiki.RECV, RECV_CODE and RECV_VAL, and each wait
	/// loop yields one frame at a time until RECV is true.
	/// </summary>
	IEnumerator Co_ReqServ()
	{
		// 서버로 자신의 정보를 보고 오기 코루틴 호출
		csLoginManager.ReqServ_RankRead_SEASON_Total(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, "1");
		
		// 서버 요청 패킷 완료 될 때까지 대기하자
		while (!csWWWiki.RECV)
		{
			yield return null;
		}

		bool bSuccess = false;
		ArrayList arr_data = new ArrayList();
		csRankItem.st_Rank_Info stMyInfo_Best = new csRankItem.st_Rank_Info();
		
		if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			string[] rets = csWWWiki.RECV_VAL.Split('|');   //buffer split 데이터 자르기
			for (int i = 0; i < rets.Length; i++)
			{
				string[] vals = rets[i].Split(',');			//data split
				// Records with fewer than three fields are skipped, but the index i still counts
				// them, so which record is the period and which is the player's entry is set by
				// position in the reply.
				if (vals.Length >= 3)
				{
					if (i == 0)
					{
						// Only the first three fields of the period record are read; now_date is
						// matched but ignored. Convert.ToDateTime parses with the current culture.
						for (int j = 0; j < 3; j++)
						{
							string[] val = vals[j].Split('=');
							if (val.Length == 2)
							{
								if (val[0].ToLower() == "start_date")
								{
									csRankPeriodText.TIME_START = System.Convert.ToDateTime(val[1]);
								}
								else if (val[0].ToLower() == "end_date")
								{
									csRankPeriodText.TIME_END = System.Convert.ToDateTime(val[1]);
								}
								else if (val[0].ToLower() == "now_date")
								{
								}
							}
						}
					}
					else if (i == 1)
					{
						for (int j = 0; j < vals.Length; j++)
						{
							string[] val = vals[j].Split('=');
							if (val.Length == 2)
							{
								if (val[0].ToLower() == "ranking")
								{
									stMyInfo_Best.m_nIDX = int.Parse(val[1]);
									// The rank number is stored both as the index and as the rank.
									stMyInfo_Best.m_nRank = int.Parse(val[1]);
                                }
								else if (val[0].ToLower() == "rank_range")
								{
									// An empty rank_range leaves the rate at its default.
									// Otherwise the value is parsed with the invariant culture, so
									// "12.5" reads the same under every device locale.
									if (val[1].Length > 0)
									{
										stMyInfo_Best.m_fRankRate = float.Parse(val[1], CultureInfo.InvariantCulture);
									}
								}
								else if (val[0].ToLower() == "nick_name")
								{
									stMyInfo_Best.m_StrNick = val[1];
								}
								else if (val[0].ToLower().Contains("chip"))
								{
									// Any key that contains "chip" is taken as the points value.
									stMyInfo_Best.m_dcPoints = System.Convert.ToDecimal(val[1]);
								}
							}
						}
					}
					else
					{
						csRankItem.st_Rank_Info info = new csRankItem.st_Rank_Info();

						for (int j = 0; j < vals.Length; j++)
						{
							string[] val = vals[j].Split('=');
							if (val.Length == 2)
							{
								// In list records, the ranking and nick_name keys are matched as
								// substrings, unlike the exact match used for the player's own
								// record.
								if (val[0].ToLower().Contains("ranking"))
								{
									info.m_nIDX = int.Parse(val[1]);
									info.m_nRank = int.Parse(val[1]);
								}
								else if (val[0].ToLower() == "rank_range")
								{
									if (val[1].Length > 0)
									{
										info.m_fRankRate = float.Parse(val[1], CultureInfo.InvariantCulture);
									}
								}
								else if (val[0].ToLower().Contains("nick_name"))
								{
									info.m_StrNick = val[1];
								}
								else if (val[0].ToLower().Contains("chip"))
								{
									info.m_dcPoints = System.Convert.ToDecimal(val[1]);
								}
							}
						}

						// Each list record is added even if none of its keys matched, which leaves
						// a default entry.
						arr_data.Add(info);
					}
				}
			}
					
			// Fills the best-score group with the parsed list and the player's own entry.
			csGroupRankItems_Best.ClearAndAdd(arr_data, stMyInfo_Best);

			bSuccess = true;
		}
		else
		{
			// On failure the error popup is shown, and the coroutine waits until that popup is no
			// longer the current kind before going on.
			csPopupMng_Lobby pop_lobby = FindObjectOfType<csPopupMng_Lobby>();
			pop_lobby.ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR);

			while (csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR)
			{
				yield return null;
			}
		}

		// The second request runs only when the first succeeded; its own failure shows the error
		// popup below.
		if(bSuccess)
		{
			csLoginManager.ReqServ_RankRead_SEASON_Max(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, "1");

			// 서버 요청 패킷 완료 될 때까지 대기하자
			while (!csWWWiki.RECV)
			{
				yield return null;
			}

			// Reset so the result reflects only the second request; arr_data is reused for the
			// second list.
			bSuccess = false;

			arr_data.Clear();
			
			csRankItem.st_Rank_Info stMyInfo_OnePlay = new csRankItem.st_Rank_Info();

			if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
			{
				string[] rets = csWWWiki.RECV_VAL.Split('|');   //buffer split 데이터 자르기
				for (int i = 0; i < rets.Length; i++)
				{
					string[] vals = rets[i].Split(',');			//data split
					if (vals.Length >= 3)
					{
						if (i == 0)
						{
							for (int j = 0; j < 3; j++)
							{
								string[] val = vals[j].Split('=');
								if (val.Length == 2)
								{
									if (val[0].ToLower() == "start_date")
									{
										csRankPeriodText.TIME_START = System.Convert.ToDateTime(val[1]);
									}
									else if (val[0].ToLower() == "end_date")
									{
										csRankPeriodText.TIME_END = System.Convert.ToDateTime(val[1]);
									}
									else if (val[0].ToLower() == "now_date")
									{
									}
								}
							}
						}
						else if (i == 1)
						{
							for (int j = 0; j < vals.Length; j++)
							{
								string[] val = vals[j].Split('=');
								if (val.Length == 2)
								{
									if (val[0].ToLower() == "ranking")
									{
										stMyInfo_OnePlay.m_nIDX = int.Parse(val[1]);
										stMyInfo_OnePlay.m_nRank = int.Parse(val[1]);
									}
									else if (val[0].ToLower() == "rank_range")
									{
										if (val[1].Length > 0)
										{
											stMyInfo_OnePlay.m_fRankRate = float.Parse(val[1], CultureInfo.InvariantCulture);
										}
									}
									else if (val[0].ToLower() == "nick_name")
									{
										stMyInfo_OnePlay.m_StrNick = val[1];
									}
									else if (val[0].ToLower().Contains("chip"))
									{
										stMyInfo_OnePlay.m_dcPoints = System.Convert.ToDecimal(val[1]);
									}
								}
							}
						}
						else
						{
							csRankItem.st_Rank_Info info = new csRankItem.st_Rank_Info();

							for (int j = 0; j < vals.Length; j++)
							{
								string[] val = vals[j].Split('=');
								if (val.Length == 2)
								{
									// Here every key is matched exactly, including ranking and
									// nick_name, unlike the best-score list above.
									if (val[0].ToLower() == "ranking")
									{
										info.m_nIDX = int.Parse(val[1]);
										info.m_nRank = int.Parse(val[1]);
                                    }
									else if (val[0].ToLower() == "rank_range")
									{
										if (val[1].Length > 0)
										{
											info.m_fRankRate = float.Parse(val[1], CultureInfo.InvariantCulture);
										}
									}
									else if (val[0].ToLower() == "nick_name")
									{
										info.m_StrNick = val[1];
									}
									else if (val[0].ToLower().Contains("chip"))
									{
										info.m_dcPoints = System.Convert.ToDecimal(val[1]);
									}
								}
							}
							
							arr_data.Add(info);
						}
					}
				}

				// Fills the single-play group with the second list and the player's entry from
				// this reply.
				csGroupRankItems_OnePlay.ClearAndAdd(arr_data, stMyInfo_OnePlay);

				bSuccess = true;
			}
			else
			{
				csPopupMng_Lobby pop_lobby = FindObjectOfType<csPopupMng_Lobby>();
				pop_lobby.ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR);

				while (csPopupMng_Lobby.POPUP_KIND == csFlagDef.en_LOBBY_POPUP_KIND.NET_ERROR)
				{
					yield return null;
				}
			}
		}
		
		// The rank popup opens whether or not either request succeeded, once any error popup has
		// closed.
		csPopupMng_Lobby popUP = FindObjectOfType<csPopupMng_Lobby>();
		popUP.ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.RANK);

		// Cleared last so the next click can start a new fetch.
		m_bReqServ = false;
	}
}
