/*
 * Runs the roulette popup. A start tap asks the server for a result, and the wheel spins, slows
 * and stops on the chosen slot. The reward icon and an effect are then shown until the next tap
 * collects the reward. m_bRouletteStart and m_bRewardGain are the shared state: csBtRoulletStart
 * reads both each frame, and ClickButton uses them to choose between spinning, collecting and
 * showing the no-coin notice. Each server call goes through csLoginManager and is awaited by
 * polling csWWWiki.RECV every frame.
 */
using UnityEngine;
using System.Collections;

public class csPopupRoulette : csPopupBase
{
	// PRIVATE MEMBERS //////////////////////////////////
	csSoundEffectMng m_ComSEM;

	Transform m_Child_Group_Start_Info;
	Transform m_Child_ICO_Reward;
	Transform m_Child_Inner_Circle;
	Transform m_ChildCircle;
	Transform m_Child_Close;
	Transform m_Child_Arrow;
	Transform m_Child_PopWin_NoCoin;
	Transform m_Child_BtStart;

	/// <summary>
	/// Set once a spin stops on a reward and cleared after collecting. While it is set, a start tap
	/// collects instead of spinning.
	/// </summary>
	bool m_bRewardGain;
	/// <summary>
	/// True during a spin or a collection. It blocks further start taps and stops the button pulse.
	/// </summary>
	bool m_bRouletteStart;

	GameObject m_pfCamEffect;
	private Object m_ObjEffGain;
	GameObject m_pfEffGain;

	bool m_bPostCheck;
	bool m_bReqServPost;

	string m_SND_Name_ROLLING			= "EFF_rolling";
	string m_SND_Name_ROLLING_SELECT	= "EFF_rolling_select";
	// PROPERTY /////////////////////////////////////////
	public bool ROULETTE_START
	{ get { return m_bRouletteStart; } }
	public bool ROULETTE_REWARD_GAIN
	{ get { return m_bRewardGain; } }

	// UNITY FUNCTION ///////////////////////////////////
	void Start()
	{
		base.Start();
	}

	// VIRTUAL FUNCTION /////////////////////////////////	
	public override void Init()
	{
		base.Init();

		// SOUND ---------------------------
		m_ComSEM = FindObjectOfType<csSoundEffectMng>().GetComponent<csSoundEffectMng>();


		// Child 참조 Get ----------------------------------------------------------------
		m_Child_Inner_Circle = m_Obj_bg.FindChild("circle").FindChild("inner_circle");
		m_Child_BtStart = m_Obj_bg.FindChild("circle").FindChild("bt_start");
		m_Child_ICO_Reward = m_Child_BtStart.FindChild("ico_reward");
		m_Child_Group_Start_Info = m_Child_BtStart.FindChild("group_start_info");
		// This is the same inner_circle child as m_Child_Inner_Circle; this reference is rotated,
		// the other is shown and hidden.
		m_ChildCircle = m_Obj_bg.FindChild("circle").FindChild("inner_circle");
		m_Child_Close = m_Obj_bg.FindChild("bt_close");
		m_Child_Arrow = m_Obj_bg.FindChild("arrow");
		m_Child_PopWin_NoCoin = m_Obj_bg.FindChild("circle").FindChild("popwin_no_coin");

		// Visible -----------------------------------------------------------------------
		m_Child_Inner_Circle.gameObject.SetActive(true);
		m_Child_Group_Start_Info.gameObject.SetActive(true);
		m_Child_ICO_Reward.gameObject.SetActive(false);
		m_Child_PopWin_NoCoin.gameObject.SetActive(false);




		// The gain effect is parented under this object when it is created.
		m_pfCamEffect = GameObject.Find("5_Cam_Effect");
		m_ObjEffGain = Resources.Load("InGame/Effects/Bac_Rullet");

	}

	public override void ShowPopup( GameObject objRcv )
	{
		base.ShowPopup( objRcv );	// 항상 최 상단에서 호출(가장먼저)

		// Each show starts with no spin, no pending reward and the wheel back at 0 degrees.
		m_bRewardGain = false;
		m_bRouletteStart = false;

		m_Child_Inner_Circle.gameObject.SetActive(true);
		m_Child_Group_Start_Info.gameObject.SetActive(true);
		m_Child_ICO_Reward.gameObject.SetActive(false);
		m_Child_Close.gameObject.SetActive(true);
		m_Child_PopWin_NoCoin.gameObject.SetActive(false);

		m_ChildCircle.eulerAngles = new Vector3( 0,0,0 );
	}

	public override void ClosePopup()
	{
		base.ClosePopup();


			
			// Removes a gain effect left from an uncollected reward.
			DestroyGainEffect();

	}

	public override void ClickButton(string btname)
	{
		if( btname.Contains("bt_close") )
		{
			FindObjectOfType<csLobbyManager>().PostCheck();
			ClosePopup();
		}
		else if( btname.Contains("bt_start") )
		{
			if( m_bRouletteStart == false )
			{
				if( m_bRewardGain )
				{
					// Blocks a second tap until the collection is done.
					m_bRouletteStart = true;
					StartCoroutine(Co_RewardGain());
				}
				else
				{
					if( m_Child_BtStart.GetComponent<csBtRoulletStart>().IsEnableStart )
					{
						m_bRouletteStart = true;
						// The close button is hidden for the whole spin and shown again when the
						// spin ends.
						m_Child_Close.gameObject.SetActive(false);
						StartCoroutine(Co_RouletteStart());
					}
					else
					{
						// Stays disabled until bt_nocoin_close re-enables it.
						m_Child_BtStart.GetComponent<UIButton>().isEnabled = false;
						m_Child_PopWin_NoCoin.gameObject.SetActive(true);
					}
				}
			}
		}
		else if( btname.Contains("bt_nocoin_close") )
		{
			m_Child_BtStart.GetComponent<UIButton>().isEnabled = true;
			m_Child_PopWin_NoCoin.gameObject.SetActive(false);
		}
	}

	IEnumerator Co_RewardGain()
	{
		// The reply is read as key=value pairs split on '|'. A remain_count key sets the free
		// ticket count, and int.Parse throws on a value that is not a number.
		csLoginManager.ReqServ_RouletteCheck( csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN );
		while( false == csWWWiki.RECV ) { yield return null; }

		// 잔여 프리 틱켓 갱신
		if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
		{
			string[] rets = csWWWiki.RECV_VAL.Split('|');
			for( int j=0; j<rets.Length; j++ )
			{
				string[] val = rets[j].Split( '=' );
				if( val.Length == 2 )
				{
					if( val[0].ToLower().Contains( "remain_count" ) )
					{
						csMyInvenData.FreeRouletteCnt = int.Parse( val[1] );
					}
				}
			}
		}

		// MyInfo 갱신
		csLoginManager.ReqServ_MemberInfo( csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN );
		while( false == csWWWiki.RECV ) { yield return null; }
		if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
		{
			csLoginManager.SetMemberInfo( csWWWiki.RECV_VAL );
		}

		// 룰렛 보상 완료
		DestroyGainEffect();
		m_bRewardGain = false;
		m_bRouletteStart = false;
		m_Child_Inner_Circle.gameObject.SetActive(true);
		m_Child_Group_Start_Info.gameObject.SetActive(true);
		m_Child_ICO_Reward.gameObject.SetActive(false);
		m_Child_Close.gameObject.SetActive(true);
		m_ChildCircle.eulerAngles = new Vector3( 0,0,0 );
		
		// Refreshes the cost group shown on the start button now that tickets and rubies have
		// changed.
		FindObjectOfType<csBtRoulletStart>().ChangeEnableButton();
	}

	IEnumerator Co_RouletteStart()
	{
		// 게임서버에 룰렛 시작에 대한 결과 찾아오자
		csLoginManager.ReqServ_RouletteStart( csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN );
		while( false == csWWWiki.RECV ) { yield return null; }
			
		bool bSuccess = false;	// 룰렛 시작 성공(아이템이 보상될지 확실해지는 순간)
		int nSelItem = 0;	// 룰렛 결과
		if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
		{
			string[] rets = csWWWiki.RECV_VAL.Split('|');
			for( int j=0; j<rets.Length; j++ )
			{
				string[] val = rets[j].Split( '=' );
				if( val.Length == 2 )
				{
					if( val[0].ToLower().Contains( "roulet_code" ) )
					{
						string StrRet = val[1].ToLower();
						if ( StrRet.Contains( "free" ) )
						{
							bSuccess = true;
						}
						else if ( StrRet.Contains( "charge" ) )
						{
							bSuccess = true;
						}
						else if ( StrRet.Contains( "false" ) )
						{
							bSuccess = false;
						}
					}
					else if( val[0].ToLower().Contains("game_result") )
					{
						nSelItem = int.Parse( val[1].ToLower() );
						// A result of 7 is drawn as slot 6.
						if( nSelItem == 7 ) nSelItem = 6;
					}
				}
			}
		}

		// A missing result, or one of 0 or below, counts as a failed spin even if the code said
		// free or charge.
		if( nSelItem < 1 )
			bSuccess = false;

		// 보상 받기 성공시
		if( bSuccess )
		{
			// Info 갱신
			csLoginManager.ReqServ_MemberInfo( csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN );
			while( false == csWWWiki.RECV ) { yield return null; }
			
			if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
			{
				// MyInfo Get
				csLoginManager.SetMemberInfo( csWWWiki.RECV_VAL );


				// Random.Range with ints excludes its upper bound, so the offset inside the slot
				// is 5 or 55 degrees.
				float fAngle_Gap = 5 + UnityEngine.Random.Range(0,2) * 50;	// 룰렛 내부 각도 차이
				// For example, slot 2 with offset 55 aims at 175 degrees, and slot 6 with offset 5
				// wraps 365 to 5.
				float fAngle = ( nSelItem * 60 + fAngle_Gap ) % 360;		// 룰렛 각도 목표값 ( 360 이상일때는 빼줌 )
				float fSpeed = 10f;
				int nCheckStep = 0;
				float fBreakGapAngle = 180;	// 브레이크가 걸리는 각도 변위
				// Half a turn before the target; for a target of 175 this is 355.
				int nBreakeAngle = (int)(fAngle + fBreakGapAngle) % 360;	// 룰렛 속도 인식 시작 각도
				int nNext_SND_Angle = 60 * 2;
				int nSpeedChangeStep = 0;

                while (true)
                {
					// Speed drops 0.05 per frame from 10, reaching 5 after 100 frames. It holds at
					// 5 until the wheel reaches nBreakeAngle, which moves the loop to step 1.
					fSpeed -= 0.05f;

					if( nCheckStep == 0 && fSpeed < 5f )	// 속도가 느려지면서 이벤트 체크 시작
					{
						fSpeed = 5f;
						if( nBreakeAngle <= m_ChildCircle.eulerAngles.z )	// 얼마나 남았나 체크해서 SLOW DOWN
						{
							if( nBreakeAngle <= m_ChildCircle.eulerAngles.z + 10f )
							{
								nCheckStep = 1;
							}
						}
					}

					// 도착 위치 값과의 차이가 작아질수록 점차 속도를 줄인다
					float fChangeSpeedDef = 4f;
					if( nCheckStep == 1 )
					{
						// Forward distance still to turn, wrapped; a target of 5 with the wheel at
						// 355 gives 10.
						float fGap = fAngle - m_ChildCircle.eulerAngles.z;
						if( fGap < 0 ) fGap = (fAngle + 360) - m_ChildCircle.eulerAngles.z;

						// The last 180 degrees are split into bands 180-135, 135-90, 90-45,
						// 45-22.5 and 22.5-0, which clamp speed into 3-4, 2-3, 1.5-2, 1-1.5 and
						// 0.5-1. nSpeedChangeStep only grows, so an earlier band is never applied
						// again. Within a band, speed keeps falling 0.05 per frame down to its
						// floor.
						if( fGap <= fBreakGapAngle && fGap > fBreakGapAngle - fBreakGapAngle/4 )
						{
							if ( nSpeedChangeStep <= 1 )
							{
								nSpeedChangeStep = 1;
								if( fSpeed > fChangeSpeedDef )
									fSpeed = fChangeSpeedDef;
								else if( fSpeed < fChangeSpeedDef - 1.0 )
									fSpeed = fChangeSpeedDef - 1.0f;
							}
						}
						else if( fGap <= fBreakGapAngle - fBreakGapAngle/4 * 1 && fGap > fBreakGapAngle - fBreakGapAngle/4 * 2 )
						{
							if( nSpeedChangeStep <= 2 )
							{
								nSpeedChangeStep = 2;
								if( fSpeed > fChangeSpeedDef - 1f)
									fSpeed = fChangeSpeedDef - 1f;
								else if( fSpeed < fChangeSpeedDef - 2.0 )
									fSpeed = fChangeSpeedDef - 2.0f;
							}
						}
						else if( fGap <= fBreakGapAngle - fBreakGapAngle/4 * 2 && fGap > fBreakGapAngle - fBreakGapAngle/4 * 3 )
						{
							if( nSpeedChangeStep <= 3 )
							{
								nSpeedChangeStep = 3;
								if( fSpeed > fChangeSpeedDef - 2f)
									fSpeed = fChangeSpeedDef - 2f;
								else if( fSpeed < fChangeSpeedDef - 2.5 )
									fSpeed = fChangeSpeedDef - 2.5f;
							}
						}
						else if( fGap <= fBreakGapAngle - fBreakGapAngle/4 * 3 && fGap >= fBreakGapAngle - fBreakGapAngle/4 * 3.5f )
						{
							if( nSpeedChangeStep <= 4 )
							{
								nSpeedChangeStep = 4;
								if( fSpeed > fChangeSpeedDef - 2.5f)
									fSpeed = fChangeSpeedDef - 2.5f;
								else if( fSpeed < fChangeSpeedDef - 3f )
									fSpeed = fChangeSpeedDef - 3f;
							}
						}
						else if( fGap <= fBreakGapAngle - fBreakGapAngle/4 * 3.5f && fGap >= 0  )
						{
							if( nSpeedChangeStep <= 5 )
							{
								nSpeedChangeStep = 5;
								if( fSpeed > fChangeSpeedDef - 3f)
									fSpeed = fChangeSpeedDef - 3f;
								else if( fSpeed < fChangeSpeedDef - 3.5f )
									fSpeed = fChangeSpeedDef - 3.5f;
							}
						}
					}

					if( fSpeed <= 0.5f )	// 속도에 대한 최소값
					{
						fSpeed = 0.5f;
					}

					m_ChildCircle.Rotate( Vector3.forward * fSpeed );
					if( nCheckStep == 1 )	// 비교할 값이 속도보다 작을때는 최소속도 비교 없이 바로 셋
					{
						// Within 5 degrees either side of the target, the wheel snaps onto it and
						// the spin ends.
						if( fAngle >= m_ChildCircle.eulerAngles.z - 5 &&
							fAngle <= m_ChildCircle.eulerAngles.z + 5 )
						{
							m_ChildCircle.eulerAngles = new Vector3( 0, 0, fAngle );
							break;
						}
					}

					// 화살표 사운
					int nNow_SND_Angle = (int)(m_ChildCircle.eulerAngles.z/60 * 60) % 360;
					if( nNow_SND_Angle == 0 ) nNow_SND_Angle = 359;
					// Only within one slot, so a mark that wrapped past 360 waits for the wheel to wrap too.
					if( nNext_SND_Angle <= nNow_SND_Angle && nNow_SND_Angle - nNext_SND_Angle < 60 )
					{
						// The next mark is set 60 degrees past the current angle, so the arrow
						// ticks about once per slot; the first mark is 120.
						nNext_SND_Angle = (int)((m_ChildCircle.eulerAngles.z/60 + 1) * 60) % 360;

						// There are no ticks in the last band, and StartTouch returns false while
						// the arrow is still moving, so a sound plays only with a new tick.
						if( nSpeedChangeStep < 5 )
						{
							bool bAni = m_Child_Arrow.GetComponent<csArrowRoulette>().StartTouch();
							if( bAni )
							{
								m_ComSEM.PlaySound( m_SND_Name_ROLLING, csFlagDef.en_SOUND_KIND.EFFECT );
							}
						}
					}

					yield return null;
				}

				m_ComSEM.PlaySound( m_SND_Name_ROLLING_SELECT, csFlagDef.en_SOUND_KIND.EFFECT );

				// Holds the result for one second before the reward view replaces the wheel.
				yield return new WaitForSeconds(1f);


				// Reward 지급으로 보여주기
				{
					m_bRewardGain = true;

					m_Child_Inner_Circle.gameObject.SetActive(false);
					m_Child_Group_Start_Info.gameObject.SetActive(false);
					m_Child_ICO_Reward.gameObject.SetActive(true);
					m_Child_Close.gameObject.SetActive(true);
					// The icon name uses the slot number; slot 3 gives roulette_icon03.
					m_Child_ICO_Reward.GetComponent<UISprite>().spriteName = "roulette_icon0" + nSelItem;
					m_Child_ICO_Reward.GetComponent<UISprite>().MakePixelPerfect();

					CreateGainEffect();
				}
            }			
		}

		// Also reached when the spin fails, so the button and the close button work again with no
		// reward.
		m_bRouletteStart = false;
		m_Child_Close.gameObject.SetActive(true);
		yield return null;
	}

	// PRIVATE FUNCTION /////////////////////////////////
	void CreateGainEffect()
	{
		// Any earlier effect is destroyed first so only one exists. The new one sits at the camera
		// object's origin at unit scale.
		DestroyGainEffect();

		m_pfEffGain = (GameObject)Instantiate( m_ObjEffGain, Vector3.zero , Quaternion.identity );
		m_pfEffGain.transform.parent = m_pfCamEffect.transform;
		m_pfEffGain.transform.localPosition = Vector3.zero;
		m_pfEffGain.transform.localScale = new Vector3(1,1,1);
	}
	void DestroyGainEffect()
	{
		if( m_pfEffGain != null ) 
		{
			// Clearing the reference lets CreateGainEffect and ClosePopup call this repeatedly.
			DestroyImmediate( m_pfEffGain );
			m_pfEffGain = null;
		}
	}
}
