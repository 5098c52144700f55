/*
 * Runs the ranking popup. Opening it selects the season kind and shows the two list views, and the
 * Season and Hall of Fame buttons each start a coroutine that loads page 1 of two server lists in
 * turn. The first answer fills csGroupRankItems_Best and the second, requested only after a
 * successful first, fills csGroupRankItems_OnePlay, each through ClearAndAdd and then ReflashData.
 * The static RANK_KIND is read by csGroupRankItems_OnePlay when it fetches further pages. A flag
 * lets only one load run at a time, and closing stops it and empties both lists.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

public class csPopupRank : csPopupBase
{
	/// <summary>
	/// True while Co_ReqServ runs; clicks on either kind button are ignored meanwhile.
	/// </summary>
	bool m_bReqServ;

	/// <summary>
	/// Set to NONE by Init and ClosePopup, to SEASON by ShowPopup, and to the clicked kind after a
	/// successful first answer.
	/// </summary>
	static csFlagDef.enRANK_KIND m_enKind;
	public static csFlagDef.enRANK_KIND RANK_KIND
	{
		set { m_enKind = value;}
		get { return m_enKind;}
	}

	/// <summary>
	/// Cached after the first successful Find. While the button can't be found it stays null and is
	/// skipped.
	/// </summary>
	GameObject m_BtRankReward;

	/// <summary>
	/// Must run before ShowPopup or ClosePopup, which use the views found here. GameObject.Find
	/// only sees active objects, so both views must be active at this point.
	/// </summary>
	public override void Init()
	{
		base.Init();
		m_bReqServ = false;
		m_enKind = csFlagDef.enRANK_KIND.NONE;

		// 브라우저 카메라
		objViewUIRank_Best = GameObject.Find("ViewUI_RANK_BEST");
		objViewUIRank_Best.SetActive(false);

		objViewUIRank_OnePlay = GameObject.Find("ViewUI_RANK_ONEPLAY");
		objViewUIRank_OnePlay.SetActive(false);
	}

	GameObject objViewUIRank_Best,objViewUIRank_OnePlay;
	public override void ShowPopup( UnityEngine.GameObject objRcv )
	{
		// Opening always starts on the season kind, so the reward button below is turned on if it
		// is found.
		m_enKind = csFlagDef.enRANK_KIND.SEASON;

		// Nothing is requested here; the lists load only when a Season or Hall of Fame button is
		// clicked.
		base.ShowPopupEx(objRcv, false);

		// 브라우저 카메라
		objViewUIRank_Best.SetActive(true);
		objViewUIRank_OnePlay.SetActive(true);
		
		if(m_BtRankReward == null)
		{
			m_BtRankReward = GameObject.Find("bt_RankReward");
		}
		
		if(m_BtRankReward != null)
		{
			if(RANK_KIND == csFlagDef.enRANK_KIND.SEASON)
			{
				m_BtRankReward.SetActive(true);
			}
			else
			{
				m_BtRankReward.SetActive(false);
			}
		}
	}
	
	public override void ClosePopup()
	{
		base.ClosePopupEx(false);
		m_enKind = csFlagDef.enRANK_KIND.NONE;

		// A tab fetch still waiting is dropped, as its groups are hidden below; opening loads again.
		StopAllCoroutines();
		m_bReqServ = false;

		// Items are removed while the views are still active, before they are hidden below.
		objViewUIRank_Best.transform.FindChild("Group_Items").SendMessage("RemoveAllItems");
		objViewUIRank_OnePlay.transform.FindChild("Group_Items").SendMessage("RemoveAllItems");

		// 브라우저 카메라
		objViewUIRank_Best.SetActive(false);
		objViewUIRank_OnePlay.SetActive(false);
	}

	public override void ClickButton(string btname)
	{
		// Names are matched by substring in this order, so any name containing "bt_close" closes
		// the popup.
		if( btname.Contains("bt_close") )
		{
			ClosePopup();
		} else if( btname.Contains("bt_Season"  ) ) {
			if( m_bReqServ			) return;
			
			m_bReqServ = true;
			StartCoroutine( Co_ReqServ(csFlagDef.enRANK_KIND.SEASON) );
		} else if( btname.Contains("bt_FameHall"  ) ) {
			if( m_bReqServ			) return;
			
			m_bReqServ = true;
			StartCoroutine( Co_ReqServ(csFlagDef.enRANK_KIND.FAMEHALL) );
		} else if( btname.Contains("bt_RankReward"  ) ) {					
			// 상품
			GameObject.FindObjectOfType<csPopupMng_Lobby>().ShowPopup(csFlagDef.en_LOBBY_POPUP_KIND.RANK_REWARD, null);			
			csPopupBase rankReward = GameObject.FindObjectOfType<csPopupRankReward>();
			rankReward.ShowPopup(null);
		}
	}
	
	/// <summary>
	/// Requests page 1 of the total list, then page 1 of the max list for the given kind, polling
	/// csWWWiki.RECV each frame after each request.
	/// </summary>
	IEnumerator Co_ReqServ(csFlagDef.enRANK_KIND kind)
	{
		// Best 서버 요청
		if(kind == csFlagDef.enRANK_KIND.SEASON)
		{
			csLoginManager.ReqServ_RankRead_SEASON_Total(	csMyInvenData.MYINFO.ID,
			                                                csMyInvenData.MYINFO.USER_TOKEN,
			                                                "1");
		}
		else
		{
			csLoginManager.ReqServ_RankRead_FAMEHALL_Total(	csMyInvenData.MYINFO.ID,
			                                               csMyInvenData.MYINFO.USER_TOKEN,
			                                               "1");
		}
		
		while(!csWWWiki.RECV)	yield return null;

		// Set only by an S_OK answer; the second request goes out only after a successful first
		// one.
		bool bSuccess = false;

		////////////////////////////////////////////////////////////////////////////////////////////////////
		// Best 파싱
		ArrayList arr_data = new ArrayList();
		csRankItem.st_Rank_Info stMyInfo_Best = new csRankItem.st_Rank_Info();
		if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			// The kind switches only on success, so a failed click keeps the previous kind and
			// lists.
			RANK_KIND = kind;

			// Records are split by '|' and fields by ','. Record 0 is the period, record 1 the
			// player's entry and each later record a row; records with fewer than three fields are
			// skipped.
			string[] rets = csWWWiki.RECV_VAL.Split('|');
			for(int i = 0; i < rets.Length; ++i)
			{
				string[] vals = rets[i].Split(',');
				if(3 <= vals.Length)
				{
					// period 까지 일 경우
					if(0 == i)
					{
						// Hall of fame answers have their first record skipped, so TIME_START and
						// TIME_END keep their last values.
						if(kind == csFlagDef.enRANK_KIND.FAMEHALL)
						{
							continue;
						}
						for(int k = 0; k < 3; ++k)
						{
							string[] val = vals[k].Split('=');
							if(2 == val.Length)
							{
								if (val[0].ToLower() == "start_date")
								{
									csRankPeriodText.TIME_START = System.Convert.ToDateTime(val[1]);
								}
								else if(val[0].ToLower() == "end_date")
								{
									csRankPeriodText.TIME_END = System.Convert.ToDateTime(val[1]);
								}
								else if(val[0].ToLower() == "now_date")
								{
									
								}
							}
						}
					}
					else if(1 == i)
					{
						for(int k = 0; k < vals.Length; ++k)
						{
							string[] val = vals[k].Split('=');
							if(2 == val.Length)
							{
								// In this first list, ranking and nick_name match as substrings,
								// while rank_range must match exactly.
								if(val[0].ToLower().Contains("ranking") )
								{
									stMyInfo_Best.m_nIDX		= int.Parse(val[1]);
									stMyInfo_Best.m_nRank 	= int.Parse(val[1]);
								}
								else if(val[0].ToLower() == "rank_range")
								{
									if(val[1].Length > 0)
									{
										// The invariant culture reads '.' as the decimal separator
										// whatever the device locale. An empty value leaves the
										// rate at 0.
										stMyInfo_Best.m_fRankRate = float.Parse(val[1], CultureInfo.InvariantCulture);
									}
								}
								else if(val[0].ToLower().Contains("nick_name") )
								{
									stMyInfo_Best.m_StrNick 	= val[1];
								}
								else if(val[0].ToLower().Contains("chip") )
								{
									stMyInfo_Best.m_dcPoints 	= System.Convert.ToDecimal(val[1]);
								}
							}
						}
					}
					else
					{
						csRankItem.st_Rank_Info info = new csRankItem.st_Rank_Info();
						for(int k = 0; k < vals.Length; ++k)
						{
							string[] val = vals[k].Split('=');
							if(2 == val.Length)
							{
								if(val[0].ToLower().Contains("ranking") )
								{
									info.m_nIDX		= int.Parse(val[1]);
									info.m_nRank 	= int.Parse(val[1]);
								}
								else if(val[0].ToLower() == "rank_range")
								{
									if(val[1].Length > 0)
									{
										info.m_fRankRate = float.Parse(val[1], CultureInfo.InvariantCulture);
									}
								}
								else if(val[0].ToLower().Contains("nick_name") )
								{
									info.m_StrNick 	= val[1];
								}
								else if(val[0].ToLower().Contains("chip") )
								{
									info.m_dcPoints 	= System.Convert.ToDecimal(val[1]);
								}
							}
						}
						arr_data.Add(info);
					}
				}
			}	// end for

			// The best list is handed over and redrawn before the second request goes out.
			csGroupRankItems_Best.ClearAndAdd(arr_data, stMyInfo_Best);
			FindObjectOfType<csGroupRankItems_Best>().ReflashData();
			bSuccess = true;
		}

		if(bSuccess)
		{
			if(kind == csFlagDef.enRANK_KIND.SEASON)
			{
				csLoginManager.ReqServ_RankRead_SEASON_Max(	csMyInvenData.MYINFO.ID,
				                                           csMyInvenData.MYINFO.USER_TOKEN,
				                                           "1");
			}
			else
			{
				csLoginManager.ReqServ_RankRead_FAMEHALL_Max(	csMyInvenData.MYINFO.ID,
				                                             csMyInvenData.MYINFO.USER_TOKEN,
				                                             "1");
			}

			
			while(!csWWWiki.RECV)	yield return null;

			bSuccess = false;
			
			////////////////////////////////////////////////////////////////////////////////////////////////////
			// OnePlay 파싱
			arr_data.Clear();
			csRankItem.st_Rank_Info stMyInfo_OnePlay = new csRankItem.st_Rank_Info();
			if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
			{		
				string[] rets = csWWWiki.RECV_VAL.Split('|');
				for(int i = 0; i < rets.Length; ++i)
				{
					string[] vals = rets[i].Split(',');
					if(3 <= vals.Length)
					{
						// period 까지 일 경우
						if(0 == i)
						{
							if(kind == csFlagDef.enRANK_KIND.FAMEHALL)
							{
								continue;
							}
							for(int k = 0; k < 3; ++k)
							{
								string[] val = vals[k].Split('=');
								if(2 == val.Length)
								{
									if (val[0].ToLower() == "start_date")
									{
										csRankPeriodText.TIME_START = System.Convert.ToDateTime(val[1]);
									}
									else if(val[0].ToLower() == "end_date")
									{
										csRankPeriodText.TIME_END = System.Convert.ToDateTime(val[1]);
									}
									else if(val[0].ToLower() == "now_date")
									{
										
									}
								}
							}
						}
						else if(1 == i)
						{
							for(int k = 0; k < vals.Length; ++k)
							{
								string[] val = vals[k].Split('=');
								if(2 == val.Length)
								{
									// In this second list, ranking and nick_name must match
									// exactly.
									if(val[0].ToLower() == "ranking")
									{
										stMyInfo_OnePlay.m_nIDX		= int.Parse(val[1]);
										stMyInfo_OnePlay.m_nRank 	= int.Parse(val[1]);
									}
									else if(val[0].ToLower() == "rank_range")
									{
										if(val[1].Length > 0)
										{
											stMyInfo_OnePlay.m_fRankRate = float.Parse(val[1], CultureInfo.InvariantCulture);
										}
									}
									else if(val[0].ToLower() == "nick_name")
									{
										stMyInfo_OnePlay.m_StrNick 	= val[1];
									}
									else if(val[0].ToLower().Contains("chip") )
									{
										stMyInfo_OnePlay.m_dcPoints 	= System.Convert.ToDecimal(val[1]);
									}
								}
							}
						}
						else
						{
							csRankItem.st_Rank_Info info = new csRankItem.st_Rank_Info();
							for(int k = 0; k < vals.Length; ++k)
							{
								string[] val = vals[k].Split('=');
								if(2 == val.Length)
								{
									if(val[0].ToLower() == "ranking")
									{
										info.m_nIDX		= int.Parse(val[1]);
										info.m_nRank 	= int.Parse(val[1]);
									}
									else if(val[0].ToLower() == "rank_range")
									{
										if(val[1].Length > 0)
										{
											info.m_fRankRate = float.Parse(val[1], CultureInfo.InvariantCulture);
										}
									}
									else if(val[0].ToLower() == "nick_name")
									{
										info.m_StrNick 	= val[1];
									}
									else if(val[0].ToLower().Contains("chip") )
									{
										info.m_dcPoints = System.Convert.ToDecimal(val[1]);
									}
								}
							}
							arr_data.Add(info);
						}
					}
				}	// end for
				
				// ReflashData resets the one-play page to 1, matching the page just loaded, so its
				// more button continues from page 2.
				csGroupRankItems_OnePlay.ClearAndAdd(arr_data, stMyInfo_OnePlay);
				FindObjectOfType<csGroupRankItems_OnePlay>().ReflashData();
				bSuccess = true;
			}
		}

		// Runs whether or not the loads succeeded, so the reward button always follows RANK_KIND
		// and is shown only for the season kind.
		if(m_BtRankReward == null)
		{
			m_BtRankReward = GameObject.Find("bt_RankReward");
		}

		if(m_BtRankReward != null)
		{
			if(RANK_KIND == csFlagDef.enRANK_KIND.SEASON)
			{
				m_BtRankReward.SetActive(true);
			}
			else
			{
				m_BtRankReward.SetActive(false);
			}
		}

		// Cleared on every path, so after a failed load the buttons work again.
		m_bReqServ = false;
	}
}
