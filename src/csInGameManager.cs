/*
 * Runs one baccarat round in the in-game scene, from asset loading through dealing to payout.
 * Start shows a line-tip popup and loads the selected dealer's bundle and the card bundle; Co_Init
 * waits for that load, finds the scene objects and slides the betting buttons in. A round runs
 * StartGiveCard, ReqServForGamePlay, Co_ReqServForGamePlay (parses the server reply into csPlayer
 * gains), Co_GiveCard (deals), then ShowResultDirect (result lines, member-info refresh, optional
 * tie mini game, popups, reset). Coroutines hand off through flags such as m_bEnableBatBt and
 * m_bReq_MemberInfo: the caller sets the flag, starts the coroutine and polls each frame until the
 * coroutine clears it.
 */
using UnityEngine;
using System.Collections;

public class csInGameManager : MonoBehaviour 
{
	/// <summary>
	/// Found by the name "ch_dealer"; Co_Init adds the csDealer component to it at runtime instead
	/// of looking one up.
	/// </summary>
	private GameObject 		m_ObjDealer 		= null;

	private csDealer 		m_csDealer 			= null;
	private csPlayer 		m_csPlayer 			= null;
	private csResultText m_csResultText = null;
	private GameObject m_ObjHistoryMng = null;

	private GameObject m_Group_Batting_Chips_Bts;
	private GameObject m_Group_Batting_State_Bts;
	private GameObject m_Group_System_Bts;
	private GameObject m_Group_Score;
	
	/// <summary>
	/// Set from csGameResultDataFile using the server's baka_idx, then used for history, the
	/// dealer's win line, the result text and the tie mini-game check.
	/// </summary>
	private csFlagDef.en_BAT_CHOICE m_enGameResult 			= csFlagDef.en_BAT_CHOICE.NONE;
	/// <summary>
	/// Static, so a value set before this scene loads is kept; CheckShortageChip uses it to look up
	/// the smallest chip value.
	/// </summary>
	private static csFlagDef.en_BACCARATROOM m_enBaccaratRoom	= csFlagDef.en_BACCARATROOM.NONE;

	/// <summary>
	/// True from the first step of Co_ReqServForGamePlay until ResetGame runs or the server reply
	/// fails; StartGiveCard does nothing while it is true.
	/// </summary>
	private static bool m_bPlaying 		= false;
	public static bool 		PLAYING	{get{return m_bPlaying;}}

	/// <summary>
	/// Static and assigned in Co_Init; until then IS_PLAY_MINIGAME reports false.
	/// </summary>
	private static csTieMiniGame csTieMG;
	public static bool IS_PLAY_MINIGAME 
	{
		get
		{
			if(csTieMG == null) return false;
			return csTieMG.IsPlaying;
		}
	}

	public static csFlagDef.en_BACCARATROOM BACCARAT_ROOM
	{
		get{return m_enBaccaratRoom;}
		set{m_enBaccaratRoom 	= value;}
	}

	private csSoundEffectMng m_ComSEM = null;
	/// <summary>
	/// When true at the end of ShowResultDirect, the mission-clear popup is shown and the flag is
	/// reset to false.
	/// </summary>
	private bool m_bMissionClear 	= false;

	/// <summary>
	/// False while Co_LoadAssetBundle runs; Co_Init polls it before touching any scene object.
	/// </summary>
	private bool m_bAB_Loaded = false;
	public bool AB_LOADED {get{return m_bAB_Loaded;}}

	// Use this for initialization
	void Start () 
	{
		m_ComSEM = GameObject.FindObjectOfType<csSoundEffectMng>().GetComponent<csSoundEffectMng>();

		// All three coroutines start in the same frame; Co_Init idles until the bundles are
		// loaded, so the line tip stays up during loading.
		StartCoroutine(Co_LineTipView(true));

		StartCoroutine(Co_LoadAssetBundle());
		StartCoroutine(Co_Init());
	}
	
	private void SceneChangeToLobby()
	{
		StartCoroutine(Co_SceneChangeLobby());
	}

	/// <summary>
	/// Shows a random tip, waits until it is on screen, unloads the image bundles and the MENT
	/// sound bundle, then loads the lobby scene.
	/// </summary>
	private IEnumerator Co_SceneChangeLobby()
	{
		// Random.Range with ints excludes the upper bound, so the +1 gives 1 to the tip count
		// inclusive; with 5 tips the index is 1 to 5.
		csText_GameTip.TIP_IDX 	= Random.Range(1, csLineTipMng.GetTipTotalCount()+1);

		StartCoroutine(Co_LineTipView(true));
		// Co_LineTipView first waits for any open popup to close, so this loop waits until the tip
		// popup has actually replaced it.
		while(csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.LINETIP)
		{
			yield return 0;
		}

		yield return new WaitForSeconds(0.3f);

		csABLoadManager.Instance().UnLoadAll_IMG();
		GameObject.FindObjectOfType<csSoundEffectMng>().UnLoadAssetBundle(csSoundEffectMng.SOUND_LOAD_KIND.MENT);		

		SceneChange("Scene_Lobby");
	}

	/// <summary>
	/// With bShow it waits until no popup is open before opening the tip, so it never replaces
	/// another popup; otherwise it sends ClosePopup to the csPopupLineTip object.
	/// </summary>
	private IEnumerator Co_LineTipView(bool bShow)
	{
		if(bShow)
		{
			while(csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NONE)
			{
				yield return 0;
			}

			GameObject.FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.LINETIP);
		}
		else
		{
			GameObject.FindObjectOfType<csPopupLineTip>().SendMessage("ClosePopup");
		}
		yield return 0;
	}

	private IEnumerator Co_LoadAssetBundle()
	{
		m_bAB_Loaded = false;

		// The dealer bundle name comes from the selected dealer index; both bundles are queued
		// before the single Load call.
		csABLoadManager.Instance().Add(GetBundleName_SelDealerIDX(), PATCHINFO_KIND.INGAME);
		csABLoadManager.Instance().Add("card", PATCHINFO_KIND.INGAME);
		csABLoadManager.Instance().Load();
		while (!csABLoadManager.Instance().IsLoaded)
		{
			yield return 0;
		}

		GameObject.FindObjectOfType<csSoundEffectMng>().LoadAssetBundle(csSoundEffectMng.SOUND_LOAD_KIND.MENT);
		// After the sound request, the same IsLoaded flag is polled again before the load is
		// marked done.
		while (!csABLoadManager.Instance().IsLoaded)
		{
			yield return 0;
		}

		m_bAB_Loaded = true;
	}

	/// <summary>
	/// Maps dealer indices 1 to 6 to bundle names; any other index returns string.Empty.
	/// </summary>
	public string GetBundleName_SelDealerIDX()
	{
		string strRetVal = string.Empty;
		switch(csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX)
		{
		case 1: strRetVal = "dealer_a";break;
		case 2: strRetVal = "dealer_b";break;
		case 3: strRetVal = "dealer_c";break;
		case 4: strRetVal = "dealer_d";break;
		case 5: strRetVal = "dealer_e";break;
		case 6: strRetVal = "dealer_f";break;
		}
		return strRetVal;
	}

	private IEnumerator Co_Init()
	{
		while(!m_bAB_Loaded)
		{
			yield return 0;
		}

		m_bPlaying 		= false;
		
		// Each lookup below logs an error naming the missing object and continues.
		m_ObjDealer 	= GameObject.Find("ch_dealer");
		if(!m_ObjDealer)
		{
			Debug.LogError("Error func:Start , ch_dealer == NULL");
		}
		
		m_csDealer 		= m_ObjDealer.AddComponent<csDealer>();
		if(!m_csDealer)
		{
			Debug.LogError("Error func:Start , m_csDealer == NULL");
		}
		
		m_csPlayer 		= GameObject.Find("GamePlayer").GetComponent<csPlayer>();
		if(!m_csPlayer)
		{
			Debug.LogError("Error func:Start , m_csPlayer == NULL");
		}

		m_csResultText 	= GameObject.Find("Result_Effects").GetComponent<csResultText>();
		if(!m_csResultText)
		{
			Debug.LogError("Error func:Start , m_csResultText == NULL");
		}

		csTieMG = GameObject.Find("TieMGMng").GetComponent<csTieMiniGame>();
		if(csTieMG == null)
		{
			Debug.LogError("Error func:Start , csTieMiniGame == NULL");
		}

		m_ObjHistoryMng 	= GameObject.Find("HistoryMng");
		if(!m_ObjHistoryMng)
		{
			Debug.LogError("Error func:Start , HistoryMng == NULL");
		}
		
		m_Group_Batting_Chips_Bts	= GameObject.Find("Group_Batting_Chips_Bts");
		if(!m_Group_Batting_Chips_Bts)
		{
			Debug.LogError("Error func:Start , m_Group_Batting_Chips_Bts == NULL");
		}
		
		m_Group_Batting_State_Bts	= GameObject.Find("Group_Batting_State_Bts");
		if(!m_Group_Batting_State_Bts)
		{
			Debug.LogError("Error func:Start , m_Group_Batting_State_Bts == NULL");
		}
		
		m_Group_System_Bts	= GameObject.Find("Group_System_Bts");
		if(!m_Group_System_Bts)
		{
			Debug.LogError("Error func:Start , Group_System_Bts == NULL");
		}
		
		m_Group_Score			= GameObject.Find("Group_Score");
		if(!m_Group_Score)
		{
			Debug.LogError("Error func:Start , m_Group_Score == NULL");
		}

		// The tip popup is closed only after all scene objects have been looked up.
		StartCoroutine(Co_LineTipView(false));

		csBroadNews ComNews = GameObject.FindObjectOfType<csBroadNews>();
		while(!ComNews.m_bInitReq) yield return 0;

		// wait，大厅中初始化结束后，显示下注按钮
		m_bEnableBatBt = true;
		// The flag is set before the coroutine starts; Co_BatButtonEnable clears it at its end, so
		// the loop below waits for the slide to finish.
		StartCoroutine(Co_BatButtonEnable(true));
		while(m_bEnableBatBt)
		{
			yield return 0;
		}
	}

	/// <summary>
	/// True while a betting-button slide is running; exposed read-only through ENABLE_BAT.
	/// </summary>
	private bool m_bEnableBatBt = false;
	public bool ENABLE_BAT{get{return m_bEnableBatBt;}}
	/// <summary>
	/// Slides the chip and state button groups in (toward local x 0) or out (chips to -800, state
	/// to +800), one step per frame. The system buttons and the score group are toggled opposite to
	/// each other first.
	/// </summary>
	private IEnumerator Co_BatButtonEnable(bool bEnable)
	{		
		m_Group_System_Bts.SetActive(bEnable);
		m_Group_Score.SetActive(!bEnable);

		bool bMove_Choice		= true;
		bool bMove_State		= true;
		float fSpeed			= 5;
		
		Transform Child_Chips_Bts = m_Group_Batting_Chips_Bts.transform.FindChild("Chips");
		Transform Child_State_Bts = m_Group_Batting_State_Bts.transform.FindChild("State");
		
		if(bEnable)
		{
			// On enable, the groups are activated before sliding in so the movement is visible.
			m_Group_Batting_Chips_Bts.SetActive(bEnable);
			m_Group_Batting_State_Bts.SetActive(bEnable);
			
			while(true)
			{
				if(Child_Chips_Bts.transform.localPosition.x < 0 )
				{
					Child_Chips_Bts.transform.Translate(Vector3.right*fSpeed*Time.deltaTime);
				}
				else
				{
					bMove_Choice		= false;
					// Adding -x sets x to exactly 0, removing the last frame's overshoot; x 0.03
					// becomes 0.
					Child_Chips_Bts.transform.localPosition	+= new Vector3(-Child_Chips_Bts.transform.localPosition.x,0,0);					
				}
				
				if(Child_State_Bts.transform.localPosition.x > 0)
				{
					Child_State_Bts.transform.Translate(Vector3.left*fSpeed*Time.deltaTime);
				}
				else
				{
					bMove_State		= false;
					Child_State_Bts.transform.localPosition	+= new Vector3(-Child_State_Bts.transform.localPosition.x,0,0);					
				}
				
				// The loop ends only once both groups have reached their target in the same
				// frame's check.
				if(!bMove_Choice && !bMove_State)
				{
					break;
				}
				yield return 0;
			}
		}
		else
		{
			while(true)
			{
				if(Child_Chips_Bts.transform.localPosition.x > -800 )
				{
					Child_Chips_Bts.transform.Translate(Vector3.left*fSpeed*Time.deltaTime);
				}
				else
				{
					bMove_Choice		= false;
					// Adding -x-800 sets x to exactly -800; x -801.2 becomes -800.
					Child_Chips_Bts.transform.localPosition	+= new Vector3(-Child_Chips_Bts.transform.localPosition.x-800,0,0);
				}
				
				if(Child_State_Bts.transform.localPosition.x < 800)
				{
					Child_State_Bts.transform.Translate(Vector3.right*fSpeed*Time.deltaTime);
				}
				else
				{
					bMove_State		= false;
					// Adding -x+800 sets x to exactly 800; x 803.5 becomes 800.
					Child_State_Bts.transform.localPosition	+= new Vector3(-Child_State_Bts.transform.localPosition.x+800,0,0);
				}
				
				if(!bMove_Choice && !bMove_State)
				{
					break;
				}
				yield return 0;
			}
			// On disable, the groups are deactivated only after both have slid fully out.
			m_Group_Batting_Chips_Bts.SetActive(bEnable);
			m_Group_Batting_State_Bts.SetActive(bEnable);
		}
		m_bEnableBatBt = false;
	}
	
	/// <summary>
	/// A request made while a round is in play is ignored.
	/// </summary>
	private void StartGiveCard()
	{
		if(m_bPlaying)
		{
			return;
		}

		ReqServForGamePlay();
	}

	/// <summary>
	/// Blocks a second request until Co_ReqServForGamePlay sees the reply arrive and clears it.
	/// </summary>
	private bool m_bReqServ = false;
	private void ReqServForGamePlay()
	{
		if(m_bReqServ)
		{
			return;
		}
		m_bReqServ = true;

		// StartCoroutine runs the coroutine up to its first yield at once, so m_bPlaying is
		// already true when the request below is sent.
		StartCoroutine(Co_ReqServForGamePlay());
		string strBatChoice = csFlagDef.GetString_BatChoice(m_csPlayer.BAT_CHOICE_FINAL);
		// A one-character choice string is sent as is with an empty second field; a longer one is
		// split into its first two characters, so "XY" gives "X" and "Y".
		string strBat_01	= (strBatChoice.Length == 1) ? strBatChoice		: strBatChoice[0].ToString();
		string strBat_02	= (strBatChoice.Length == 1) ? string.Empty	: strBatChoice[1].ToString();

		decimal decBetChip = 0;
		decimal decTieChip = 0;

		// With a player/banker stake, both stakes are sent ×1000; with none, the tie stake goes in
		// the bet field and the tie field stays 0. PB 2.5 and tie 0.5 send 2500 and 500; PB 0 and
		// tie 0.5 send 500 and 0.
		if(m_csPlayer.BATCOIN_PB_FINAL != 0)
		{
			decBetChip = m_csPlayer.BATCOIN_PB_FINAL*1000.0M;
			decTieChip = m_csPlayer.BATCOIN_TIE_FINAL*1000.0M;
		}
		else
		{
			decBetChip = m_csPlayer.BATCOIN_TIE_FINAL*1000.0M;
		}

		// The fever percent is multiplied by 100 and truncated to an int, so 0.157 is sent as 15.
		csLoginManager.ReqServ_GameStart(	csMyInvenData.MYINFO.ID, 
		                                	csMyInvenData.MYINFO.USER_TOKEN,
		                                 	(decimal)((int)(csFeverData.FEVER_PERCENT*100)),
											decBetChip,
											decTieChip,
											strBat_01,		
											strBat_02);
	}

	/// <summary>
	/// Waits for the game-start reply, turns it into the result, card set, buff rate and gains on
	/// csPlayer, slides the betting buttons out, then starts dealing.
	/// </summary>
	private IEnumerator Co_ReqServForGamePlay()
	{
		m_bPlaying	 		= true;

		m_csDealer.REACT_Ment_Destroy();

		m_csDealer.Ment_GAMESTART();
		yield return 0;
		while(!csWWWiki.RECV)
		{
			yield return 0;
		}
		// Cleared as soon as any reply arrives, success or not, so a new request can be made.
		m_bReqServ = false;

		int nIDX = 0;
		decimal r_p_01 = 0;
		decimal r_b_01 = 0;
		decimal r_t_01 = 0;

		decimal r_p_02 = 0;
		decimal r_b_02 = 0;
		decimal r_t_02 = 0;

		decimal winner_chip_01 = 0;
		decimal winner_chip_02 = 0;

		string StrGameResult_01 = string.Empty;
		string StrGameResult_02 = string.Empty;


		if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			// The reply is '|'-separated key=value pairs. Pairs without exactly one '=' are
			// skipped. Keys are matched case-insensitively by Contains in this order, so the first
			// matching branch wins. A value that is not a number makes Parse or ToDecimal throw,
			// which ends the coroutine.
			string[] rets = csWWWiki.RECV_VAL.Split('|');
			for(int i=0;i<rets.Length;i++)
			{
				string[] val = rets[i].Split('=');
				
				if(val.Length == 2)
				{
					if(val[0].ToLower().Contains("baka_idx")) {nIDX = int.Parse(val[1]);}
					else if(val[0].ToLower().Contains("m_p_01"))
					{
					}
					else if(val[0].ToLower().Contains("m_p_02"))
					{
					}
					else if(val[0].ToLower().Contains("m_b_01"))
					{
					}
					else if(val[0].ToLower().Contains("m_b_02"))
					{
					}
					else if(val[0].ToLower().Contains("m_t_01"))
					{
					}
					else if(val[0].ToLower().Contains("m_t_02"))
					{
					}
					else if(val[0].ToLower().Contains("r_p_01"))
					{
						r_p_01	= System.Convert.ToDecimal(val[1]);
					}
					else if(val[0].ToLower().Contains("r_p_02"))
					{
						r_p_02	= System.Convert.ToDecimal(val[1]);
					}
					else if(val[0].ToLower().Contains("r_b_01"))
					{
						r_b_01	= System.Convert.ToDecimal(val[1]);
					}
					else if(val[0].ToLower().Contains("r_b_02"))
					{
						r_b_02	= System.Convert.ToDecimal(val[1]);
					}
					else if(val[0].ToLower().Contains("r_t_01"))
					{
						r_t_01	= System.Convert.ToDecimal(val[1]);
					}
					else if(val[0].ToLower().Contains("r_t_02"))
					{
						r_t_02	= System.Convert.ToDecimal(val[1]);
					}
					else if(val[0].ToLower().Contains("vip_buff")) {m_csPlayer.VIPBUFF_PERCENT		= System.Math.Round(System.Convert.ToDecimal(val[1]),2);}
					else if(val[0].ToLower().Contains("cha_buff")) {m_csPlayer.CHARMBUFF_PERCENT	= System.Math.Round(System.Convert.ToDecimal(val[1]),2);}
					else if(val[0].ToLower().Contains("dealer_buff")) {m_csPlayer.DEALERBUFF_PERCENT	= System.Math.Round(System.Convert.ToDecimal(val[1]),2);}
					else if(val[0].ToLower().Contains("time_buff")) {m_csPlayer.LIQUIDBUFF_PERCENT	=System.Math.Round(System.Convert.ToDecimal(val[1]),2);}
					else if(val[0].ToLower().Contains("fever_buff")) {m_csPlayer.FEVER_PERCENT	= System.Math.Round(System.Convert.ToDecimal(val[1]),2);}
					else if(val[0].ToLower().Contains("winner_chip_01")){winner_chip_01 = System.Convert.ToDecimal(val[1]);}
					else if(val[0].ToLower().Contains("winner_chip_02")){winner_chip_02 = System.Convert.ToDecimal(val[1]);}
					else if(val[0].ToLower().Contains("total_chip")){}
					else if(val[0].ToLower().Contains("game_result_01"))
					{
						StrGameResult_01 = val[1];
					}
					else if(val[0].ToLower().Contains("game_result_02"))
					{
						StrGameResult_02 = val[1];
					}
					else if(val[0].ToLower().Contains("ins_money"))
					{
					}
				}
			}
			
			// Server amounts are divided by 1000.0, then rounded to two places. For example, r_p_01 =
			// 250000 and the others zero gives r_pb_total = 250.00.
			decimal r_pb_total	= System.Math.Round(((r_p_01+r_p_02+r_b_01+r_b_02)/1000.0M),2);
			// The tie returns are scaled the same way; r_t_01 12000 and r_t_02 0 give 12.00.
			decimal r_t_total	= System.Math.Round(((r_t_01+r_t_02)/1000.0M),2);

			// The winner chips are scaled the same way, but only whether they are above zero is
			// used below.
			decimal winner_chip1 = System.Math.Round((winner_chip_01/1000.0M),2);
			decimal winner_chip2 = System.Math.Round((winner_chip_02/1000.0M),2);

			// nIDX picks a stored result and card set; without a baka_idx key it stays 0.
			m_enGameResult	= csGameResultDataFile.GetData(nIDX).RESULT;
			m_csDealer.Card_Shuffle(csGameResultDataFile.GetData(nIDX).CARDS);

			// The five buffs are summed as a rate; 0.10, 0.05, 0, 0.02 and 0.03 give 0.20.
			m_csPlayer.DIVRATE_PERCENT = System.Math.Round(m_csPlayer.VIPBUFF_PERCENT + m_csPlayer.CHARMBUFF_PERCENT +
				m_csPlayer.DEALERBUFF_PERCENT + m_csPlayer.LIQUIDBUFF_PERCENT + m_csPlayer.FEVER_PERCENT,2);

			// Only a positive total gets the bonus; 250 at rate 0.20 gives 300.00, while zero or a
			// loss is kept unchanged.
			m_csPlayer.GAINCHIP_PB		= System.Math.Round(r_pb_total>0 ? r_pb_total + (r_pb_total*m_csPlayer.DIVRATE_PERCENT) :r_pb_total, 2);
			m_csPlayer.GAINCHIP_TIE		= System.Math.Round(r_t_total>0 ? r_t_total + (r_t_total*m_csPlayer.DIVRATE_PERCENT) : r_t_total, 2);
			m_csPlayer.CHOICE_RESULT	= m_enGameResult;

			// A positive player/banker gain selects the player/banker branch; otherwise
			// WINNERCHIP_1 is taken from the tie gain.
			if(winner_chip1>0)
			{
				if(m_csPlayer.GAINCHIP_PB > 0)
				{
					if(m_csPlayer.BAT_CHOICE_FINAL == csFlagDef.en_BAT_CHOICE.BANKER || 
					   m_csPlayer.BAT_CHOICE_FINAL == csFlagDef.en_BAT_CHOICE.BANKER_TIE)
					{
						// For a banker bet, 0.05 of the gain without the bonus is taken off, and
						// the bonus is subtracted along with it. For example,
						// with GAINCHIP_PB 300 and div 50, gain_pb is 12.50 and WINNERCHIP_1 is
						// 237.50.
						decimal div = (r_pb_total*m_csPlayer.DIVRATE_PERCENT);						
						decimal gain_pb = System.Math.Round((m_csPlayer.GAINCHIP_PB-div)*0.05M,2);
						decimal dtotal = System.Math.Round(m_csPlayer.GAINCHIP_PB - gain_pb - div,2);
														
						m_csPlayer.WINNERCHIP_1 = dtotal;
					}
					else
					{
						// For a player bet the bonus is taken back off, leaving the plain total;
						// 300 with div 50 gives 250.00.
						decimal div = (r_pb_total*m_csPlayer.DIVRATE_PERCENT);
						decimal dtotal = System.Math.Round(m_csPlayer.GAINCHIP_PB - div, 2);
						m_csPlayer.WINNERCHIP_1 = dtotal;
					}
				}
				else
				{
					decimal div = (r_t_total*m_csPlayer.DIVRATE_PERCENT);
					// The tie gain without the bonus is multiplied by 8. For example,
					// GAINCHIP_TIE 12 and div 2 give 80.00.
					decimal dtotal = System.Math.Round((m_csPlayer.GAINCHIP_TIE-div)*8.0M,2);
					m_csPlayer.WINNERCHIP_1 = dtotal;
				}
			}

			// Same calculation as above for the second slot, gated by winner_chip_02.
			if(winner_chip2>0)
			{
				if(m_csPlayer.GAINCHIP_PB > 0)
				{
					if(m_csPlayer.BAT_CHOICE_FINAL == csFlagDef.en_BAT_CHOICE.BANKER || 
					   m_csPlayer.BAT_CHOICE_FINAL == csFlagDef.en_BAT_CHOICE.BANKER_TIE)
					{
						decimal div = (r_pb_total*m_csPlayer.DIVRATE_PERCENT);						
						decimal gain_pb = System.Math.Round((m_csPlayer.GAINCHIP_PB-div)*0.05M,2);
						decimal dtotal = System.Math.Round(m_csPlayer.GAINCHIP_PB - gain_pb - div,2);
						
						m_csPlayer.WINNERCHIP_2 = dtotal;
					}
					else
					{
						decimal div = (r_pb_total*m_csPlayer.DIVRATE_PERCENT);
						decimal dtotal = System.Math.Round(m_csPlayer.GAINCHIP_PB - div, 2);
						m_csPlayer.WINNERCHIP_2 = dtotal;
					}					
				}
				else
				{
					decimal div = (r_t_total*m_csPlayer.DIVRATE_PERCENT);
					decimal dtotal = System.Math.Round((m_csPlayer.GAINCHIP_TIE-div)*8.0M,2);
					m_csPlayer.WINNERCHIP_2 = dtotal;
				}
			}

			// The betting buttons slide fully out before any card is dealt.
			m_bEnableBatBt = true;
			StartCoroutine(Co_BatButtonEnable(false));
			while(m_bEnableBatBt) yield return 0;

			StartCoroutine(Co_GiveCard());
		}
		else
		{
			// On a failed reply the round is released so StartGiveCard can be called again;
			// m_bReqServ was already cleared above.
			m_bPlaying = false;
			GameObject.FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR);
			yield break;
		}
	}

	/// <summary>
	/// Deals two cards each, alternating player then banker, waiting per card for the select motion
	/// and the deal to finish. A hidden card is not scored when dealt; after the second round it is
	/// revealed and scored through HiddenName and HiddenCardOrder.
	/// </summary>
	private IEnumerator Co_GiveCard()
	{		
		yield return new WaitForSeconds(1.0f);

		m_csDealer.SetFinalChoice(m_csPlayer.BAT_CHOICE_FINAL);

		for(int i=1; i <= 2; i++)
		{
			m_csDealer.SelectCard("player", i); // 选牌
			yield return new WaitForSeconds(0.2f);

			while(m_csDealer.MOTION_STATE == csFlagDef.MOTION_STATE_KIND.SELECT_CARD)
			{
				yield return 0;
			}

			m_csDealer.Ment_PLAYER();

			while(m_csDealer.GIVEING_CARD)
			{
				yield return 0;
			}

			// A card that is not hidden is scored as soon as it lands.
			if(!m_csDealer.CheckHiddenCard("player", i))
			{
				m_csDealer.CalcScorePlayer(i);
			}

			m_csDealer.SelectCard("banker", i); // 选牌
			yield return new WaitForSeconds(0.2f);
			while(m_csDealer.MOTION_STATE == csFlagDef.MOTION_STATE_KIND.SELECT_CARD)
			{
				yield return 0;
			}

			m_csDealer.Ment_BANKER();
			while(m_csDealer.GIVEING_CARD)
			{
				yield return 0;
			}

			if(!m_csDealer.CheckHiddenCard("banker", i))
			{
				m_csDealer.CalcScoreBanker(i);
			}
		}


		/* ---- 暗牌翻牌演出---- */
		if(m_csDealer.IsHaveHiddenCard) // 有暗牌
		{
			// 翻暗牌
			m_csDealer.HiddenCardShow();
			while(m_csDealer.IsHaveHiddenCard)
			{
				yield return 0;
			}
			// A hidden card is scored only when HiddenName is "player" or "banker".
			if(m_csDealer.HiddenName == "player")
			{
				m_csDealer.CalcScorePlayer(m_csDealer.HiddenCardOrder);
			}
			else if(m_csDealer.HiddenName == "banker")
			{
				m_csDealer.CalcScoreBanker(m_csDealer.HiddenCardOrder);
			}
		}
		/* ---- 暗牌翻牌演出 ---- */

		yield return new WaitForSeconds(0.5f);
		
		// The player's third card is dealt and scored before the banker's third-card check runs,
		// with a one-second pause between them.
		if(!m_csDealer.CheckNaturalNum()) // 不是自然牌
		{
			if(m_csDealer.IsGetThirdCard_Player()) // 玩家补牌
			{
				m_csDealer.Ment_PlayerMoreCard();
				
				// Unlike the first two cards, only GIVEING_CARD is polled here, with no 0.2 s
				// pause or select-motion wait.
				m_csDealer.SelectCard("player", 3); // 选牌
				while(m_csDealer.GIVEING_CARD)
				{
					yield return 0;
				}
				/* ---- 暗牌翻牌演出主体(第三张牌时) ---- */
				if(m_csDealer.IsHaveHiddenCard)
				{
					// 翻暗牌
					m_csDealer.HiddenCardShow();
					while(m_csDealer.IsHaveHiddenCard)
					{
						yield return 0;
					}
				}
				/* ---- 暗牌翻牌演出主体(第三张牌时) 结束。 ---- */
				m_csDealer.CalcScorePlayer(3);
			}
			
			yield return new WaitForSeconds(1.0f);
			if(m_csDealer.IsGetThirdCard_Banker()) // 庄家补牌
			{
				m_csDealer.Ment_BankerMoreCard();

				m_csDealer.SelectCard("banker", 3); // 选牌
				while(m_csDealer.GIVEING_CARD)
				{
					yield return 0;
				}
				/* ---- 暗牌翻牌演出主体(第三张牌时) ---- */
				if(m_csDealer.IsHaveHiddenCard)
				{
					// 翻暗牌
					m_csDealer.HiddenCardShow();
					while(m_csDealer.IsHaveHiddenCard)
					{
						yield return 0;
					}
				}
				/* ---- 暗牌翻牌演出主体(第三张牌时) 结束。 ---- */
				m_csDealer.CalcScoreBanker(3);
			}
		}


		// The result is added to history only after all cards are dealt, then the history object
		// is told to refresh.
		csHistoryData.Add(m_enGameResult);
		m_ObjHistoryMng.SendMessage("UpdateHistory");


		yield return new WaitForSeconds(0.5f);
		
		StartCoroutine(ShowResultDirect());
	}
	
	/// <summary>
	/// Announces both scores and the winner, shows the result text, pays chips, refreshes member
	/// info, offers the tie mini game on a tie, shows the shortage and mission popups, then resets
	/// and slides the betting buttons back in.
	/// </summary>
	private IEnumerator ShowResultDirect() // 直出
	{
		m_csDealer.Ment_PLAYER_RESULT(m_csDealer.SCORE_PLAYER);
		yield return new WaitForSeconds(1.6f);
		
		m_csDealer.Ment_BANKER_RESULT(m_csDealer.SCORE_BANKER);
		yield return new WaitForSeconds(1.6f);

		// Decides which form of the win line the dealer uses and whether the congratulation plays.
		bool bGoodChoice = m_csDealer.IsGoodChoicePlayer(m_enGameResult, m_csPlayer.BAT_CHOICE_FINAL);

		if(m_enGameResult == csFlagDef.en_BAT_CHOICE.PLAYER)
		{
			m_csDealer.Ment_PLAYER_WIN(bGoodChoice);
		}
		else if(m_enGameResult == csFlagDef.en_BAT_CHOICE.BANKER)
		{
			m_csDealer.Ment_BANKER_WIN(bGoodChoice);
		}
		else if(m_enGameResult == csFlagDef.en_BAT_CHOICE.TIE)
		{
			m_csDealer.Ment_TIE_WIN(bGoodChoice);
		}
		// The result text is shown for every result, including those with no dealer win line.
		m_csResultText.ShowEffResultText(m_enGameResult, m_csPlayer.BAT_CHOICE_FINAL);

		yield return new WaitForSeconds(2.0f);

		// show finish fanfare
		if(bGoodChoice)
		{
			m_csDealer.Ment_CONGRATULATION();
			m_csDealer.M_PlayerWin();
			yield return new WaitForSeconds(0.5f);
		}

		m_csDealer.Card_Sweep();
		yield return new WaitForSeconds(1.0f);
		
		m_Group_Score.SetActive(false);

		// Waits for the chip payout animation to finish before asking the server for member info.
		m_csPlayer.ChipsResultDirect();
		while(m_csPlayer.IS_CHIP_RESULT_DIRECT)
		{
			yield return 0;
		}

		// wait(memberinfo)
		m_bReq_MemberInfo = true;
		StartCoroutine(Co_MemberInfo());
		while(m_bReq_MemberInfo)
		{
			yield return 0;
		}

		/* ---- TIEMiniGame Start ---- */
		if(m_enGameResult == csFlagDef.en_BAT_CHOICE.TIE)
		{
			// The loop waits until the popup is no longer the tie request;
			// csPopupTieEventReq.m_Event_On then says whether the player joined.
			GameObject.FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.TIE_EVENT_REQ);

			while(csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.TIE_EVENT_REQ)
			{
				yield return 0;
			}

			if(csPopupTieEventReq.m_Event_On)
			{
				// The mini-game stake is both final stakes added; 2 and 0.5 give 2.5. Member info
				// is fetched again after it ends.
				csTieMG.Play(m_csPlayer.BATCOIN_PB_FINAL + m_csPlayer.BATCOIN_TIE_FINAL);

				while(csTieMG.IsPlaying)
				{
					yield return null;
				}

				// 결과 요청
				m_bReq_MemberInfo = true;
				StartCoroutine(Co_MemberInfo());
				while(m_bReq_MemberInfo)
				{
					yield return 0;
				}
			}
		}
		/* ---- TIEMiniGame End ---- */
		
		if(CheckShortageChip()) // 부족 확인
		{
			// Waits until every popup is closed, not only this one.
			GameObject.FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.NOCOIN);
			while(csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NONE)
			{
				yield return 0;
			}
		}

		if(m_bMissionClear)
		{
			GameObject.FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.MISSION_CLEAR);
			while(csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NONE)
			{
				yield return 0;
			}
			m_bMissionClear = false;
		}

		// ResetGame runs to its first yield at once, so m_bPlaying is false before the buttons
		// start sliding in.
		StartCoroutine(ResetGame());
		
		m_bEnableBatBt = true;
		StartCoroutine(Co_BatButtonEnable(true));			
		while(m_bEnableBatBt)
		{
			yield return 0;
		}
	}

	private bool m_bReq_MemberInfo = false;
	/// <summary>
	/// Requests member info up to three times, stopping at the first S_OK reply, which is stored
	/// with SetMemberInfo. After three failures it shows NET_ERROR and waits for it to close. The
	/// flag is cleared in both cases so the caller resumes.
	/// </summary>
	private IEnumerator Co_MemberInfo()
	{
		bool bSuccess = false;
		for(int i=0; i<3; i++)
		{
			csLoginManager.ReqServ_MemberInfo(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);
			while(!csWWWiki.RECV)
			{
				yield return 0;
			}
			
			if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
			{
				bSuccess = true;
				break;
			}
		}
		
		if(!bSuccess)
		{
			GameObject.FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR);
			while(csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR)
			{
				yield return 0;
			}
		}
		else
		{
			csLoginManager.SetMemberInfo(csWWWiki.RECV_VAL);
		}
		
		m_bReq_MemberInfo = false;
		yield return 0;
	}

	/// <summary>
	/// Reports a shortage when the chip count is below the value of CHIP_1 in the current room; 50
	/// chips against a CHIP_1 of 100 returns true. VIP level 6 with any chips is never short.
	/// </summary>
	private bool CheckShortageChip() // 부족 확인
	{
		if(csMyInvenData.VIP_LV == 6 && csMyInvenData.GAMECHIP_CNT > 0) // 인피니티 유저는...
		{
			return false;
		}

		if(csMyInvenData.GAMECHIP_CNT < csNumericaDef.GetChipKindToCoin(BACCARAT_ROOM, csFlagDef.enCHIP_KIND.CHIP_1))
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Ends the round state and resets the dealer and the player; called before the betting buttons
	/// slide back in.
	/// </summary>
	private IEnumerator ResetGame() // 게임리셋
	{
		m_bPlaying				= false;
		
		m_csDealer.ResetGame();
		m_csPlayer.ResetGame();
		
		yield return 0;
	}

	/// <summary>
	/// Loads the named scene on a short delay through Co_SceneChange; Co_SceneChangeLobby uses it
	/// to go to the lobby.
	/// </summary>
	public void SceneChange(string StrScene)
	{
		StartCoroutine(Co_SceneChange(StrScene));
	}
	
	private IEnumerator Co_SceneChange(string StrSceneName)
	{
		// The 0.1 s wait delays LoadLevel by one short pause after the call.
		yield return new WaitForSeconds(0.1f);
		Application.LoadLevel(StrSceneName);
	}
}
