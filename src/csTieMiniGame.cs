/*
 * Runs a tie-bonus box-opening minigame. Play resets state and starts Co_Play, which shows an
 * intro, rolls a clear reward, registers the game with the server and reveals the board. Each box
 * click draws an item through GetItem and plays it out in Co_OpenBoxDirect: water balloons fill
 * the gauge, game chips add to the accrued coins, and an ink balloon ends the round. A full gauge,
 * the open limit or an ink balloon leads to End, possibly after one paid continue, and Co_End
 * reports the result before crediting chips. Server calls poll the shared csWWWiki reply flags and
 * retry up to three times.
 */
using UnityEngine;
using System.Collections;

public class csTieMiniGame : MonoBehaviour {
	/// <summary>
	/// Open limit per game; Co_OpenBoxDirect ends the round when the open count reaches it.
	/// </summary>
	readonly int m_nMaxOpenCnt = 10;
	/// <summary>
	/// Pool sizes per kind; GetItem weights later draws by what is left of each, and OpenFake
	/// receives the leftovers.
	/// </summary>
	readonly int m_nMaxGameChipCnt = 4;
	readonly int m_nMaxInkBalloonCnt = 2;
	readonly int m_nMaxWaterBalloonCnt = 6;

	bool m_bIsPlaying;
	public bool IsPlaying {
		get { return m_bIsPlaying; }
	}
	/// <summary>
	/// Stake passed to Play; each game chip is worth 3 to 5 percent of it through
	/// GetAddAccrueCoins.
	/// </summary>
	decimal m_dcBatCoins;
	public decimal BatCoins {
		get { return m_dcBatCoins; }
	}
	
	int m_nOpenCnt;
	int m_nHaveWaterBalloonCnt;
	int m_nHaveGameChipCnt;
	int m_nHaveInkBalloonCnt;
	
	/// <summary>
	/// The gauge runs from 0 to 100 in steps of m_nIncreasePerGauge, so five water balloons at 20
	/// each reach the clear condition gauge == 100.
	/// </summary>
	int m_nGaugeMAX = 100;
	int m_nGauge;
	public int TieGauge {
		get { return m_nGauge; }
	}
	int m_nIncreasePerGauge = 20;
	
	/// <summary>
	/// Answer from the continue popup, set through PopupRcv; it also decides which end request
	/// Co_End sends.
	/// </summary>
	bool m_bContinue;

	/// <summary>
	/// Sum of chip rewards this game; it is credited to the player unscaled and sent to the server
	/// multiplied by 1000.
	/// </summary>
	decimal m_dcTotalAccrueCoins;
	public decimal TotalAccrueCoins {
		get { return m_dcTotalAccrueCoins; }
	}
	/// <summary>
	/// Value from the most recent GetAddAccrueCoins draw, added to the total each time a game chip
	/// box finishes.
	/// </summary>
	decimal m_dcAddAccrueCoins;

	/// <summary>
	/// Set once a continue is paid; any later ending skips the continue offer and goes straight to
	/// End.
	/// </summary>
	bool m_bPayDiaToOneMorePlay;

	/// <summary>
	/// Game id from the start reply; if it is still empty after Co_Play's server step, the game is
	/// folded back.
	/// </summary>
	string m_StrServMiniGameID = string.Empty;
	public string SERV_MINIGAME_ID {
		get { return m_StrServMiniGameID; }
	}
	/// <summary>
	/// Id from the continue start reply, sent with the continue end request.
	/// </summary>
	string m_StrServMiniGameIDX = string.Empty;
	public string SERV_MINIGAME_IDX {
		get { return m_StrServMiniGameIDX; }
	}

	/// <summary>
	/// Static so IS_BGM_MG can be read without an instance; true from the start of Co_Play until
	/// the game is folded or paid out.
	/// </summary>
	static bool m_bBGM_MG = false;
	public static bool IS_BGM_MG {
		get { return m_bBGM_MG; }
	}

	GameObject m_Obj_Group_TieMG;
	Transform m_Obj_bg;
	Transform m_Obj_boxes;
	Transform m_Obj_photo;
	Transform m_Obj_tie_gauge;
	Transform m_Obj_Gain_Chips;
	Transform m_Obj_GiveChipMent;
	
	csMGBoxMng m_csComBoxMng;
	csMGGiveChipPopup m_ComGiveChipPopup;
	csMGPhoto m_csComPhoto;
	
	GameObject m_EffParent;
	Object m_pfEffBalloon;
	Object m_pfEffBalloonBig;
	Object m_pfEffBalloonBlack;
	Object m_pfEffCoins;
	Object m_pfTieEventText;
	Object m_pfEffCheer;
	
	csSoundEffectMng m_ComSEM;
	public string m_SND_Name_MG_CLEAR = "EFF_mg_clear";
	public string m_SND_Name_MG_BOX_OPEN = "EFF_mg_box_open";
	public string m_SND_Name_MG_BALLOON = "EFF_mg_balloon";
	public string m_SND_Name_MG_INKBALLOON = "EFF_mg_inkballoon";
	public string m_SND_Name_MG_BIGBALLOON = "EFF_mg_bigballoon";
	public string m_SND_Name_MG_CHEER = "EFF_mg_cheer";
	public string m_SND_Name_MG_TEXT = "EFF_event_txt";
	public string m_SND_Name_MG_FAIL = "EFF_mg_fail";

	// Project F 추가 사항
	static int m_nDealerGalleryIDX = 1;
	static int m_nClearTieGainItem = 1;
	public static int DEALER_GALLERY_IDX { get { return m_nDealerGalleryIDX; } set { m_nDealerGalleryIDX = value; } }
	public static int CLEAR_TIE_GAIN_ITEM_IDX { get { return m_nClearTieGainItem; } set { m_nClearTieGainItem = value; } }
	/// <summary>
	/// Maps a reward index from Co_Play's roll to a server item code. Indexes 6 to 8 also depend on
	/// the current room size, and any unmatched index or room yields an empty string.
	/// </summary>
	public string GetServCodeClearTieGainItem(int nIDX) {
		switch(nIDX) {
			case 1: return "CHA_01";
			case 2: return "UHA_01";
			case 3: return "RUB_01";
			case 4: return "RUB_02";
			case 5: return "RUB_03";
			case 6:
				switch(csInGameManager.BACCARAT_ROOM) {
					case csFlagDef.en_BACCARATROOM.MINI: return "GCP_01";
					case csFlagDef.en_BACCARATROOM.MIDDLE: return "GCP_03";
					case csFlagDef.en_BACCARATROOM.LARGE: return "GCP_05";
				}
				break;
			case 7:
				switch(csInGameManager.BACCARAT_ROOM) {
					case csFlagDef.en_BACCARATROOM.MINI: return "GCP_02";
					case csFlagDef.en_BACCARATROOM.MIDDLE: return "GCP_04";
					case csFlagDef.en_BACCARATROOM.LARGE: return "GCP_06";
				}
				break;
			case 8:
				switch(csInGameManager.BACCARAT_ROOM) {
					case csFlagDef.en_BACCARATROOM.MINI: return "GCP_03";
					case csFlagDef.en_BACCARATROOM.MIDDLE: return "GCP_05";
					case csFlagDef.en_BACCARATROOM.LARGE: return "GCP_07";
				}
				break;
		}
		return string.Empty;
	}


	// Use this for initialization
	void Start () {
		// Caches scene objects, effect prefabs and the box, popup and photo components, then hides
		// the whole minigame until Play runs.
		m_ComSEM = FindObjectOfType<csSoundEffectMng>().GetComponent<csSoundEffectMng>();
		
		m_Obj_Group_TieMG = GameObject.Find("Group_TieMG");
		m_Obj_bg = m_Obj_Group_TieMG.transform.FindChild("bg");
		m_Obj_boxes = m_Obj_Group_TieMG.transform.FindChild("boxes");
		m_Obj_photo = m_Obj_Group_TieMG.transform.FindChild("photo");
		m_Obj_tie_gauge = m_Obj_Group_TieMG.transform.FindChild("tie_gauge");
		m_Obj_Gain_Chips = m_Obj_Group_TieMG.transform.FindChild("gain_chips");
		m_Obj_GiveChipMent = m_Obj_Group_TieMG.transform.FindChild("give_chip_ment");

		m_EffParent = GameObject.Find("6_Cam_Effect");
		
		m_pfEffBalloon = Resources.Load("InGame/Effects/Bac_Bullon");
		m_pfEffBalloonBig = Resources.Load("InGame/Effects/Bac_BullonBig");
		m_pfEffBalloonBlack = Resources.Load("InGame/Effects/Bac_BlackBullon");
		m_pfEffCoins = Resources.Load("InGame/Effects/Bac_Bullon");
		m_pfTieEventText = Resources.Load("InGame/Effects/Bac_TieEventAll");
		m_pfEffCheer = Resources.Load("InGame/Effects/Bac_Man");
		
		m_csComBoxMng = m_Obj_boxes.GetComponent<csMGBoxMng>();
		m_ComGiveChipPopup = m_Obj_GiveChipMent.GetComponent<csMGGiveChipPopup>();
		m_csComPhoto = GameObject.Find("photo").GetComponent<csMGPhoto>();
		
		m_Obj_Group_TieMG.SetActive(false);
		m_Obj_bg.gameObject.SetActive(false);
		m_Obj_boxes.gameObject.SetActive(false);
		m_Obj_photo.gameObject.SetActive(false);
		m_Obj_tie_gauge.gameObject.SetActive(false);
		m_Obj_Gain_Chips.gameObject.SetActive(false);
		m_Obj_GiveChipMent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Clears every per-game counter, flag and coin total; runs at the start of Play and whenever a
	/// game is folded or paid out.
	/// </summary>
	void Reset() {
		m_bIsPlaying = false;
		m_dcBatCoins = 0;
		m_nOpenCnt = 0;
		m_nHaveWaterBalloonCnt = 0;
		m_nHaveGameChipCnt = 0;
		m_nHaveInkBalloonCnt = 0;
		m_nGauge = 0;
		m_bContinue = false;
		m_dcTotalAccrueCoins = 0;
		m_dcAddAccrueCoins = 0;
		m_bPayDiaToOneMorePlay = false;
		m_bOpenBoxDir = false;
	}
	
	public void Play(decimal dcBatCoins) {
		// Reset runs first because it clears m_bIsPlaying; setting the flag before the reset would
		// undo it.
		Reset();
		
		m_bIsPlaying = true;
		m_dcBatCoins = dcBatCoins;
		StartCoroutine(Co_Play());
	}
	
	void End() {
		StartCoroutine(Co_End());
	}

	/// <summary>
	/// Waits four seconds on the intro, then rolls the reward and registers the game; the board
	/// appears only once a game id arrives.
	/// </summary>
	IEnumerator Co_Play() {
		m_bBGM_MG = true;
		m_Obj_Group_TieMG.SetActive(true);

		ShowEffect_TieEventText();
		yield return new WaitForSeconds(4f);

		// 클리어 보상 아이템 랜덤
		int nRndNum = Random.Range(0, 100) + 1;
		// nRndNum runs from 1 to 100, so indexes 1 to 8 have chances of 10, 5, 25, 10, 5, 30, 10
		// and 5 percent; a roll of 42 falls in the <= 50 band and picks index 4.
		if(nRndNum <= 10) CLEAR_TIE_GAIN_ITEM_IDX = 1;
		else if(nRndNum <= 15) CLEAR_TIE_GAIN_ITEM_IDX = 2;
		else if(nRndNum <= 40) CLEAR_TIE_GAIN_ITEM_IDX = 3;
		else if(nRndNum <= 50) CLEAR_TIE_GAIN_ITEM_IDX = 4;
		else if(nRndNum <= 55) CLEAR_TIE_GAIN_ITEM_IDX = 5;
		else if(nRndNum <= 85) CLEAR_TIE_GAIN_ITEM_IDX = 6;
		else if(nRndNum <= 95) CLEAR_TIE_GAIN_ITEM_IDX = 7;
		else if(nRndNum <= 100) CLEAR_TIE_GAIN_ITEM_IDX = 8;

		// 타이 게임 시작
		m_csComBoxMng.Reset();
		m_csComPhoto.Reset();
		
		bool bSuccess = false;
		m_StrServMiniGameID = string.Empty;
		// Up to three start attempts; each waits on the shared csWWWiki.RECV flag and stops at the
		// first S_OK.
		for(int i=0; i<3; ++i) {
			csLoginManager.ReqServ_MiniGameStart(
				csMyInvenData.MYINFO.ID,
				csMyInvenData.MYINFO.USER_TOKEN,
				GetServCodeClearTieGainItem(CLEAR_TIE_GAIN_ITEM_IDX),
				"0"
			);
			
			while(!csWWWiki.RECV)
				yield return null;
			
			if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK) {
				bSuccess = true;
				break;
			}
		}
		
		if(!bSuccess) {
			FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR);				
			while(csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR)
				yield return null;
		}		// Recv Make minigame_idx var
		else {
			// The reply is read as pipe-separated key=value pairs, and the first key containing
			// game_id, ignoring case, supplies the id; a pair game_id=77 gives 77.
			string[] rets = csWWWiki.RECV_VAL.Split('|');
			for(int i=0; i<rets.Length; ++i) {
				string[] val = rets[i].Split('=');
				if(val.Length == 2 && val[0].ToLower().Contains("game_id")) {
					m_StrServMiniGameID = val[1];
					break;
				}
			}
			
			if(m_StrServMiniGameID.Length > 0)
				ShowMGView(true);
			else
				FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR);	
		}

		// 시작 실패: 에러 팝업이 닫히면 미니게임을 접는다
		if(m_StrServMiniGameID.Length == 0) {
			// If the popup was already awaited above, this loop passes at once; after a reply
			// without an id, it is the only wait.
			while(csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR)
				yield return null;
			m_bBGM_MG = false;
			m_Obj_Group_TieMG.SetActive(false);
			Reset();
		}
	}
	
	/// <summary>
	/// Reports the result; on success it shows the chip popup and credits the accrued total, and on
	/// failure it folds the game without crediting.
	/// </summary>
	IEnumerator Co_End() {
		// 타이 게임 종료
		int nGame_Result = (m_nGauge==m_nGaugeMAX) ? 2 : 1;
		// Result 2 means the gauge reached 100 and 1 means any other ending; the coin amount sent
		// is the accrued total times 1000, so 12.5 becomes 12500.
		decimal dcTotalCoin = TotalAccrueCoins * 10000 * (decimal)0.1;
		
		bool bSuccess = false;
		for(int i=0; i<3; ++i) {
			// After a paid continue, the continue end request is used, which also carries the
			// continue id.
			if(m_bContinue) {
				csLoginManager.ReqServ_MiniGameEnd_Continue(
					csMyInvenData.MYINFO.ID,
					csMyInvenData.MYINFO.USER_TOKEN,
					SERV_MINIGAME_ID,
					"2",
					nGame_Result.ToString(),
					dcTotalCoin.ToString(),
					m_StrServMiniGameIDX,
					GetServCodeClearTieGainItem(CLEAR_TIE_GAIN_ITEM_IDX)
				);
			}
			else {
				csLoginManager.ReqServ_MiniGameEnd(
					csMyInvenData.MYINFO.ID,
					csMyInvenData.MYINFO.USER_TOKEN,
					SERV_MINIGAME_ID,
					"2",
					nGame_Result.ToString(),
					dcTotalCoin.ToString(),
					GetServCodeClearTieGainItem(CLEAR_TIE_GAIN_ITEM_IDX)
				);
			}
			
			while(!csWWWiki.RECV)
				yield return null;
			
			// Any S_OK reply ends the retries; success also requires a pair whose key contains
			// minigame and whose value contains true, otherwise the failure branch runs with no
			// further attempt.
			if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK) {
				string[] rets = csWWWiki.RECV_VAL.Split('|');
				for(int j=0; j<rets.Length; ++j) {
					string[] val = rets[j].Split('=');
					if(val.Length == 2 && val[0].ToLower().Contains("minigame") && val[1].ToLower().Contains("true")) {
						bSuccess = true;
						break;
					}
				}
				break;
			}
		}
		
		if(!bSuccess) {
			FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR);				
			while(csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR)
				yield return null;

			// 종료 실패: 화면을 접고 상태를 돌려놓는다 (칩은 서버의 회원 정보로 맞춰진다)
			ShowMGView(false);
			m_bBGM_MG = false;
			m_Obj_Group_TieMG.SetActive(false);
			Reset();
		}
		else {
			if(m_nGauge == m_nGaugeMAX) dcTotalCoin = TotalAccrueCoins * 10000 * (decimal)0.1;

			yield return new WaitForSeconds(0.5f);							// for reward effect time
			ShowMGView(false);
			m_bBGM_MG = false;

			// The popup's IsOpening flag is raised inside ShowGiveChipMent, and this loop holds
			// until it clears before hiding the popup and crediting chips.
			ShowGiveChipMent(true);
			while(m_ComGiveChipPopup.IsOpening)
				yield return null;

			ShowGiveChipMent(false);
			m_Obj_Group_TieMG.SetActive(false);
			// Credits the unscaled accrued total, such as 12.5, rather than the amount sent to the
			// server.
			csMyInvenData.ChangeValueChip(m_dcTotalAccrueCoins);			
			Reset();
			m_bIsPlaying = false;			
		}
	}
	
	/// <summary>
	/// Spawns the intro text effect at the effect camera object's origin and plays its sound;
	/// Co_Play then waits four seconds.
	/// </summary>
	void ShowEffect_TieEventText() {
		GameObject obj = (GameObject)Instantiate(m_pfTieEventText, Vector3.zero, Quaternion.identity);
		obj.transform.parent = m_EffParent.transform;
		obj.transform.localScale = new Vector3(1,1,1);
		obj.transform.localPosition = Vector3.zero;

		m_ComSEM.PlaySound(m_SND_Name_MG_TEXT, csFlagDef.en_SOUND_KIND.EFFECT);
	}
	
	/// <summary>
	/// Toggles the board pieces and box input together; the chip popup object is hidden in both
	/// directions and only ShowGiveChipMent shows it.
	/// </summary>
	void ShowMGView(bool bShow) {
		m_csComBoxMng.EnableBoxes(bShow);
		m_csComBoxMng.EnableTouch(bShow);
		
		m_Obj_bg.gameObject.SetActive(bShow);
		m_Obj_boxes.gameObject.SetActive(bShow);
		m_Obj_photo.gameObject.SetActive(bShow);
		m_Obj_tie_gauge.gameObject.SetActive(bShow);
		m_Obj_Gain_Chips.gameObject.SetActive(bShow);
		m_Obj_GiveChipMent.gameObject.SetActive(false);
	}
	
	void ShowGiveChipMent(bool bShow) {
		m_Obj_GiveChipMent.gameObject.SetActive(bShow);
		// Raised here so that Co_End's wait on IsOpening cannot pass before the popup has started.
		m_ComGiveChipPopup.IsOpening = true;
	}
	
	/// <summary>
	/// Stores the continue popup's answer for Co_OpenBoxDirect and Co_End; nothing in this class
	/// calls it, and the popup is given this gameObject when shown.
	/// </summary>
	void PopupRcv(bool bContinue) {
		m_bContinue = bContinue;
	}
	
	/// <summary>
	/// Ignores clicks while another box is playing out or on a box already opened; otherwise it
	/// counts the open, locks touch and draws the item before the animation starts.
	/// </summary>
	void ClickBox(Transform objBox) {
		if(m_bOpenBoxDir)
			return;
			
		if(objBox.GetComponent<csMGBox>() != null && objBox.GetComponent<csMGBox>().IsOpened)
			return;

		m_nOpenCnt++;
		m_bOpenBoxDir = true;
		m_csComBoxMng.EnableTouch(false);
		StartCoroutine(Co_OpenBoxDirect(objBox, GetItem()));
	}
	
	/// <summary>
	/// True while Co_OpenBoxDirect runs; it makes ClickBox drop clicks, so only one box plays out
	/// at a time.
	/// </summary>
	bool m_bOpenBoxDir;
	/// <summary>
	/// Plays out one box: swaps in the component for the drawn kind, animates it, applies the
	/// reward, then chooses between clear, end, continue offer or another click.
	/// </summary>
	IEnumerator Co_OpenBoxDirect(Transform objBox, csFlagDef.en_MINIGAME_BOXKIND item) {
		// Destroy takes effect later in the frame, so the loop waits until the old component is
		// gone before adding and fetching the new one.
		if(objBox.gameObject.GetComponent<csMGBox>() != null) {
			Destroy(objBox.gameObject.GetComponent<csMGBox>());
			while(objBox.gameObject.GetComponent<csMGBox>() != null)
				yield return null;
		}
			
		// GetItem only ever returns one of these three kinds.
		switch(item) {
		case csFlagDef.en_MINIGAME_BOXKIND.WATER_BALLOON: 	objBox.gameObject.AddComponent<csMGBox_WaterBalloon>(); 	break;
		case csFlagDef.en_MINIGAME_BOXKIND.INK_BALLOON: 	objBox.gameObject.AddComponent<csMGBox_InkBalloon>(); 		break;
		case csFlagDef.en_MINIGAME_BOXKIND.GAMECHIP: 		objBox.gameObject.AddComponent<csMGBox_GameChip>(); 		break;
		}
		
		csMGBox csBox = objBox.GetComponent<csMGBox>();
		csBox.Open();
		m_ComSEM.PlaySound(m_SND_Name_MG_BOX_OPEN, csFlagDef.en_SOUND_KIND.EFFECT);
		
		while(csBox.IsOpening)
			yield return null;
		
		ShowEffect_Reward(item);
			
		yield return new WaitForSeconds(1.0f);							// 보상 획득 후 1초
			
		// The gauge is checked before it rises: at 0, 20, 40 or 60 the cheer plays, and at 80 the
		// balloon that completes the gauge skips it.
		if(item == csFlagDef.en_MINIGAME_BOXKIND.WATER_BALLOON && m_nGauge < m_nGaugeMAX - m_nIncreasePerGauge) {
			ShowEffect_Cheer();
			yield return new WaitForSeconds(1.0f);
		}							// 응원과 보상
			
		if(item == csFlagDef.en_MINIGAME_BOXKIND.WATER_BALLOON) {
			m_nGauge += m_nIncreasePerGauge;
			yield return new WaitForSeconds(0.5f);						// 게이지 올라가는데 걸리는 시간
		}							// 워터벌룬
		else if(item == csFlagDef.en_MINIGAME_BOXKIND.GAMECHIP) {
			// Adds the value last drawn by GetAddAccrueCoins; after Reset it stays 0 until that
			// method runs.
			m_dcTotalAccrueCoins += m_dcAddAccrueCoins;
			yield return new WaitForSeconds(0.5f);						// 칩 쌓이는데 걸리는 시간
		}
		
		csBox.HideReward();
			
		// The clear check comes before the open-limit and ink checks, so a tenth open that fills
		// the gauge still counts as a clear.
		if(m_nGauge == m_nGaugeMAX) {											// Clear!
			yield return new WaitForSeconds(1.0f);						// 보상 치운 후 Clear 이미지까지 걸리는 시간

			m_ComSEM.PlaySound(m_SND_Name_MG_CLEAR, csFlagDef.en_SOUND_KIND.EFFECT);
			m_csComPhoto.ShowClearText();
			
			yield return new WaitForSeconds(1.0f);						// Clear 화면 보고 정산창까지 걸리는 시간
			End();
		}
		else {
			bool bEnd = false;
			if(m_nOpenCnt == m_nMaxOpenCnt)								// 최대 횟수에 도달했으면 게임 끝
				bEnd = true;
			else if(m_nHaveInkBalloonCnt == 1) {							// 먹물로 실패
				m_ComSEM.PlaySound(m_SND_Name_MG_FAIL, csFlagDef.en_SOUND_KIND.EFFECT);
				yield return new WaitForSeconds(1.0f);
				bEnd = true;
			}
				
			// Only one continue is offered: once it is paid, the next ending goes straight to End.
			if(bEnd) {
				if(m_bPayDiaToOneMorePlay) {
					End();
				}
				else {
					// Fake box 열기 + 이미 채워진 자리도 액팅
					m_csComBoxMng.OpenFake(m_nMaxWaterBalloonCnt - m_nHaveWaterBalloonCnt,
							       m_nMaxGameChipCnt - m_nHaveGameChipCnt, 
							       m_nMaxInkBalloonCnt - m_nHaveInkBalloonCnt);
					// OpenFake gets what is left of each pool; after 3 water, 3 chips and 1 ink,
					// it gets 3, 1 and 1. Zeroing the ink count lets a continued round end on a
					// new ink and restores ink's full weight in GetItem.
					m_nHaveInkBalloonCnt = 0;

					// Waits until the popup manager returns to NONE; m_bContinue must be set
					// through PopupRcv by then for the continue to happen.
					FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.MG_CONTINUE, gameObject);
					while(csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NONE)
						yield return null;

					if(m_bContinue) {
						// Recv
						m_StrServMiniGameIDX = string.Empty;

						bool bSuccess = false;
						// Same three-attempt pattern as the start request, sending the existing
						// game id with flag 1.
						for(int i=0; i<3; ++i) {
							csLoginManager.ReqServ_MiniGameStart_Continue(
								csMyInvenData.MYINFO.ID,
								csMyInvenData.MYINFO.USER_TOKEN,
								GetServCodeClearTieGainItem(CLEAR_TIE_GAIN_ITEM_IDX),
								"1",
								m_StrServMiniGameID
							);
							
							while(!csWWWiki.RECV)
								yield return null;
								
							if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK) {
								bSuccess = true;
								break;
							}
						}
						
						if(!bSuccess) {
							FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR);				
							while(csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR)
								yield return null;
								
							End();
						}		// Recv Make minigame_idx var
						else {
							// The first key containing idx, ignoring case, supplies the continue
							// id; a reply without one shows the error popup and ends the game.
							string[] rets = csWWWiki.RECV_VAL.Split('|');
							for(int i=0; i<rets.Length; ++i) {
								string[] val = rets[i].Split('=');
								if(val.Length == 2 && val[0].ToLower().Contains("idx")) {
									m_StrServMiniGameIDX = val[1];
									break;
								}
							}
							
							if(m_StrServMiniGameIDX.Length > 0) {
								// Rubies are deducted locally only after the server returns a
								// continue id; the boxes are then reshuffled and touch is
								// re-enabled for more opens.
								csMyInvenData.RubyNowCnt -= csNumericaDef.MG_CONTINUE_RUBY_NEED_CNT;
								m_bPayDiaToOneMorePlay = true;
									
								m_csComBoxMng.ShuffleBox();
								while(m_csComBoxMng.IsShuffleing)
									yield return null;

								m_csComBoxMng.EnableTouch(true);
							}
							else {
								FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.NET_ERROR);
								End();
							}
						}
					}
					else
						End();
				}
			}
			else {
				// Neither a clear nor an end: input comes back for the next click.
				m_csComBoxMng.EnableTouch(true);
			}
		}

		// Cleared on every path, including after End has started, so ClickBox stays blocked for
		// the whole play-out.
		m_bOpenBoxDir = false;
		yield return null;
	}
	
	/// <summary>
	/// Chooses the effect by kind; a water balloon drawn at gauge 80, before its increase, gets the
	/// big variant and sound. Game chips spawn no effect and play no sound here.
	/// </summary>
	void ShowEffect_Reward(csFlagDef.en_MINIGAME_BOXKIND item) {
		Object pfEffect = null;
		
		switch(item) {
		case csFlagDef.en_MINIGAME_BOXKIND.WATER_BALLOON: 	
			if(m_nGauge == m_nGaugeMAX - m_nIncreasePerGauge)
				pfEffect = m_pfEffBalloonBig;
			else
				pfEffect = m_pfEffBalloon;
			break;
		case csFlagDef.en_MINIGAME_BOXKIND.INK_BALLOON: 	
			pfEffect = m_pfEffBalloonBlack;
			break;
		case csFlagDef.en_MINIGAME_BOXKIND.GAMECHIP: 		
			break;
		}
		
		if(pfEffect != null) {
			GameObject obj = (GameObject)Instantiate(pfEffect, Vector3.zero, Quaternion.identity);
			obj.transform.parent = m_EffParent.transform;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = new Vector3(1,1,1);

			if(item == csFlagDef.en_MINIGAME_BOXKIND.WATER_BALLOON) {
				if(m_nGauge == m_nGaugeMAX - m_nIncreasePerGauge)
					m_ComSEM.PlaySound(m_SND_Name_MG_BIGBALLOON, csFlagDef.en_SOUND_KIND.EFFECT);
				else
					m_ComSEM.PlaySound(m_SND_Name_MG_BALLOON, csFlagDef.en_SOUND_KIND.EFFECT);
			}
			else if(item == csFlagDef.en_MINIGAME_BOXKIND.INK_BALLOON) {
				m_ComSEM.PlaySound(m_SND_Name_MG_INKBALLOON, csFlagDef.en_SOUND_KIND.EFFECT);
			}
		}
	}

	void ShowEffect_Cheer() {
		GameObject obj = (GameObject)Instantiate(m_pfEffCheer, Vector3.zero, Quaternion.identity);
		obj.transform.parent = m_EffParent.transform;
		obj.transform.localScale = new Vector3(1,1,1);
		obj.transform.localPosition = new Vector3(0,0,0);

		m_ComSEM.PlaySound(m_SND_Name_MG_CHEER, csFlagDef.en_SOUND_KIND.EFFECT);
	}
	
	/// <summary>
	/// Draws and counts the next item. The first three opens give only water balloons or chips: two
	/// water balloons force a chip, one chip forces a water balloon, otherwise it is a coin flip.
	/// </summary>
	csFlagDef.en_MINIGAME_BOXKIND GetItem() {
		csFlagDef.en_MINIGAME_BOXKIND item = csFlagDef.en_MINIGAME_BOXKIND.NONE;
		if(m_nOpenCnt <= 3) {
			if(m_nHaveWaterBalloonCnt == 2) 		
				item = csFlagDef.en_MINIGAME_BOXKIND.GAMECHIP;
			else if(m_nHaveGameChipCnt == 1)		
				item = csFlagDef.en_MINIGAME_BOXKIND.WATER_BALLOON;
			else {
				item = (Random.Range(0, 2) == 0 ? csFlagDef.en_MINIGAME_BOXKIND.WATER_BALLOON : csFlagDef.en_MINIGAME_BOXKIND.GAMECHIP);
			}
		}
		else {
			// Later opens are weighted by what is left; with 3 chips, 2 ink and 4 water remaining
			// out of 9, rolls 0 to 1 give ink, 2 to 5 water and 6 to 8 chip. Once all chips are
			// drawn, every non-ink roll becomes water.
			int nLeftGameChipCnt = m_nMaxGameChipCnt - m_nHaveGameChipCnt;
			int nLeftInkBalloonCnt = m_nMaxInkBalloonCnt - m_nHaveInkBalloonCnt;
			int nLeftWaterBalloonCnt = m_nMaxWaterBalloonCnt - m_nHaveWaterBalloonCnt;
			int nTotalLeftCnt = nLeftGameChipCnt + nLeftInkBalloonCnt + nLeftWaterBalloonCnt;

			int nRnd = Random.Range(0, nTotalLeftCnt);
			if(nRnd < nLeftInkBalloonCnt) {
				item = csFlagDef.en_MINIGAME_BOXKIND.INK_BALLOON;
			}
			else if(m_nHaveGameChipCnt == m_nMaxGameChipCnt) {
				item = csFlagDef.en_MINIGAME_BOXKIND.WATER_BALLOON;
			}
			else if(nRnd < nLeftInkBalloonCnt + nLeftWaterBalloonCnt) {
				item = csFlagDef.en_MINIGAME_BOXKIND.WATER_BALLOON;
			}
			else {
				item = csFlagDef.en_MINIGAME_BOXKIND.GAMECHIP;
			}
		}

		// Each call counts one item of the drawn kind, and these counts feed the rules above,
		// OpenFake's leftovers and the ink end check.
		switch(item) {
		case csFlagDef.en_MINIGAME_BOXKIND.WATER_BALLOON: 	m_nHaveWaterBalloonCnt++; 	break;
		case csFlagDef.en_MINIGAME_BOXKIND.GAMECHIP: 		m_nHaveGameChipCnt++; 		break;
		case csFlagDef.en_MINIGAME_BOXKIND.INK_BALLOON: 	m_nHaveInkBalloonCnt++; 	break;
		}
		
		return item;
	}
	
	/// <summary>
	/// Sets and returns a chip reward of 3, 4 or 5 percent of the stake, rounded to two decimals; a
	/// stake of 1000 gives 30, 40 or 50, and 12.34 at 4 percent gives 0.49.
	/// </summary>
	public decimal GetAddAccrueCoins() {
		decimal dcAddCoin = m_dcBatCoins * ((decimal)Random.Range(3, 6) * (decimal)0.01);
		m_dcAddAccrueCoins = System.Math.Round(dcAddCoin, 2);
		return m_dcAddAccrueCoins;
	}
}
