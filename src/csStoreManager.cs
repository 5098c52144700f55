using UnityEngine;
using System.Collections;

/// <summary>
/// Store scene controller that sends dealer, drink and entry-card purchases to the game server
/// through retried request chains and hands ruby and package purchases to the app store.
/// </summary>
public class csStoreManager : MonoBehaviour {

	/// <summary>
	/// Static, so the selected tab outlives the scene and the tab buttons read it without holding a
	/// reference to this manager.
	/// </summary>
	private static csFlagDef.en_STORE_TAP m_enSelTap;
	public static csFlagDef.en_STORE_TAP	SELECTED_TAP
	{
		get{ return m_enSelTap; }
		set{ m_enSelTap = value; }
	}

	// Use this for initialization
	void Start () 
	{
		// With packages on, DEALER opens as PACKAGE; with them off, the package tab is hidden and
		// PACKAGE opens as DEALER.
		if( csStoreTap.PACKAGE_STATE == true )
			m_enSelTap = (m_enSelTap == csFlagDef.en_STORE_TAP.DEALER) ? csFlagDef.en_STORE_TAP.PACKAGE : m_enSelTap;
		else
		{
			m_enSelTap = (m_enSelTap == csFlagDef.en_STORE_TAP.PACKAGE) ? csFlagDef.en_STORE_TAP.DEALER : m_enSelTap;
		
			// 패키지 기능 비활성화
			DisablePackageTap();
		}
	}

	// 패키지 기능 비활성화
	private void DisablePackageTap() 
	{
		// GameObject.Find only finds active objects, so this does nothing if the tab is already
		// inactive or renamed.
		GameObject objPackTap = GameObject.Find("tap_package");
		
		if(objPackTap != null)
		{
			objPackTap.SetActive(false);
		}
	}


	// 팝업창 요청
	public void ReqPopup( csFlagDef.en_STORE_PURCHASE_KIND kind, string StrIdx )
	{
		// Every kind is forwarded the same way; a kind missing from the switch opens no popup.
		switch( kind )
		{
		case csFlagDef.en_STORE_PURCHASE_KIND.DEALER:
			ReqPurchasePopup( kind, StrIdx, null );
			break;
		case csFlagDef.en_STORE_PURCHASE_KIND.LIQUID:
			ReqPurchasePopup( kind, StrIdx, null );
			break;
		case csFlagDef.en_STORE_PURCHASE_KIND.CHARM_CARD:
			ReqPurchasePopup( kind, StrIdx, null );
			break;
		case csFlagDef.en_STORE_PURCHASE_KIND.RUBY:
			ReqPurchasePopup( kind, StrIdx, null );
			break;
		case csFlagDef.en_STORE_PURCHASE_KIND.PACKAGE:
			ReqPurchasePopup( kind, StrIdx, null );
			break;
		}
	}

	// 구입 팝업창 요청
	public void ReqPurchasePopup( csFlagDef.en_STORE_PURCHASE_KIND kind, string StrIdx, Transform rcv )
	{
		switch( kind )
		{
		case csFlagDef.en_STORE_PURCHASE_KIND.DEALER:
			// StrIdx is expected to look like "Item_3", giving 3; any other text makes int.Parse
			// throw before a popup is shown.
			csPopupReqItem_Dealer.REQ_IDX	= int.Parse( StrIdx.Replace( "Item_", string.Empty ) );
			
			// UI팝업 매니저를 찾는다.
			FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.REQ_ITEM_DEALER );
			break;
		case csFlagDef.en_STORE_PURCHASE_KIND.LIQUID:
			csPopupReqItem_Functional.REQ_IDX	= int.Parse( StrIdx.Replace( "Item_", string.Empty ) );
			
			// UI팝업 매니저를 찾는다.
			FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.REQ_ITEM_FUNCTIONAL );
			break;
		case csFlagDef.en_STORE_PURCHASE_KIND.CHARM_CARD:
			// The entry card shares the functional popup and its index field with drinks.
			csPopupReqItem_Functional.REQ_IDX	= int.Parse( StrIdx.Replace( "Item_", string.Empty ) );
			
			// UI팝업 매니저를 찾는다.
			FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.REQ_ITEM_FUNCTIONAL );
			break;
		case csFlagDef.en_STORE_PURCHASE_KIND.RUBY:
			csPopupReqItem_Ruby.REQ_IDX	= int.Parse( StrIdx.Replace( "Item_", string.Empty ) );
			
			// UI팝업 매니저를 찾는다.
			FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.REQ_ITEM_RUBY );
			break;
		case csFlagDef.en_STORE_PURCHASE_KIND.PACKAGE:
			csPopupReqItem_Package.REQ_IDX	= int.Parse( StrIdx.Replace( "Item_", string.Empty ) );
			
			// UI팝업 매니저를 찾는다.
			FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.REQ_ITEM_PACKAGE );
			break;
		}
	}


	/// <summary>
	/// Only one server purchase chain may run at a time, and m_bReqServ is shared by dealer, drink
	/// and entry-card purchases.
	/// </summary>
	public void PurchaseDealer( int nIDX )
	{
		// 함수 호출 전에 false일때 호출 하지만 안전을 위해..
		if( m_bReqServ == true )
			return;

		// 요청 시작
		m_bReqServ = true;

		StartCoroutine( Co_ReqServ_PurchaseDealer( nIDX ) );
	}

	/// <summary>
	/// Set when a chain starts and cleared only at the end of its coroutine, so disabling the
	/// object mid-chain leaves it true and blocks later purchases.
	/// </summary>
	private bool m_bReqServ = false;	// 전체 과정 끝나지 전까지는
	/// <summary>
	/// Dealer purchase chain: buy, reload the dealer list, select the new dealer, reload member
	/// info. Each step gets up to 3 tries, and a failed step shows NET_ERROR and skips the later
	/// steps.
	/// </summary>
	private IEnumerator Co_ReqServ_PurchaseDealer( int nIDX )
	{
		{
			bool bPurchaseceState	= false;
			// 구입 요청 서버에...
			int nBuyType	= 1;
			// Server buy codes are one below the store index, e.g. index 1 sends code 0.
			int nBuyCode	= nIDX - 1;

			bool bSuccess	= false;
			// Each pass issues a request and yields until csWWWiki.RECV goes true; after 3
			// non-S_OK replies the loop ends with bSuccess false.
			for( int ii = 0; ii < 3; ii++ )
			{
				// 요청을 한다
				csLoginManager.ReqServ_StoreBuy( csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, nBuyType.ToString(), nBuyCode.ToString() );
				
				// 데이터가 수신되기 전까지 제어를 넘긴다
				while( csWWWiki.RECV == false )
					yield return null;
				
				// 결과 코드에 따라..
				if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
				{
					bSuccess	= true;
					break;
				}
			}

			// 혹시나  실패를 하였다면..
			if( bSuccess == false )
			{
				// 구매 실패했다고 알려주고
				// UI팝업 매니저를 찾는다.
				FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.NET_ERROR );
				
				// 팝업창이 꺼지는 것을 체크한다.
				while( csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NET_ERROR )
					yield return null;
			}else
			{
				// The reply is '|'-separated key=value pairs; the purchase counts only if a key
				// containing "buying_result" has a value containing "success", case-insensitively.
				// Without it nothing later runs.
				string[] rets = csWWWiki.RECV_VAL.Split( '|' );
				for( int ii = 0; ii < rets.Length; ii++ )
				{
					string[] val = rets[ii].Split( '=' );
					if( val.Length == 2 &&
						val[0].ToLower().Contains( "buying_result" ) == true &&
						val[1].ToLower().Contains( "success" ) == true )
					{
						bPurchaseceState	= true;
						break;
					}
				}
			}

			// 구입 성공
			if( bPurchaseceState == true )
			{
				// 딜러 리스트 서버 업데이트 요청
				bSuccess	= false;
				for( int ii = 0; ii < 3; ii++ )
				{
					csLoginManager.ReqServ_DealerList( csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN );
					while( csWWWiki.RECV == false )
						yield return null;
				
					// 결과 코드에 따라..
					if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
					{
						bSuccess	= true;
						break;
					}
				}

				// 혹시나  실패를 하였다면..
				if( bSuccess == false )
				{
					// 구매 실패했다고 알려주고
					// UI팝업 매니저를 찾는다.
					FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.NET_ERROR );
					
					// 팝업창이 꺼지는 것을 체크한다.
					while( csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NET_ERROR )
						yield return null;
				}else
				{
					// 가져온 리스트 정보를 Set한다.
					csLoginManager.SetDealerList( csWWWiki.RECV_VAL );

					// 서버에 지금 선택한 딜러를 알린다
					bSuccess	= false;
					for( int ii = 0; ii < 3; ii++ )
					{
						// Converts back to the store index, e.g. code 0 sends dealer 1.
						int nDealerIDX	= nBuyCode + 1;
						csLoginManager.ReqServ_DealerUpdate( csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, "1", nDealerIDX.ToString() );
						while( csWWWiki.RECV == false )
							yield return null;
						
						// 결과 코드에 따라..
						if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
						{
							bSuccess	= true;
							break;
						}
					}

					// 업데이트를 성공하였다면 클라이언트 값도 변경된다
					if( bSuccess == false )
					{
						// 구매 실패했다고 알려주고
						// UI팝업 매니저를 찾는다.
						FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.NET_ERROR );
						
						// 팝업창이 꺼지는 것을 체크한다.
						while( csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NET_ERROR )
							yield return null;
					}else
					{
						// 딜러 변경
						csMyInvenData.MYDEALER_INFO.SelectedDealer( nBuyCode + 1 );

						// 유저정보 요청
						bSuccess	= false;
						for( int ii = 0; ii < 3; ii++ )
						{
							csLoginManager.ReqServ_MemberInfo( csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN );
							while( csWWWiki.RECV == false )
								yield return null;
							
							// 결과 코드에 따라..
							if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
							{
								bSuccess	= true;
								break;
							}
						}

						// 실패하였다면..
						if( bSuccess == false )
						{
							// 구매 실패했다고 알려주고
							// UI팝업 매니저를 찾는다.
							FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.NET_ERROR );
							
							// 팝업창이 꺼지는 것을 체크한다.
							while( csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NET_ERROR )
								yield return null;
						}else
						{
							// 가져온 정보를 set한다
							csLoginManager.SetMemberInfo( csWWWiki.RECV_VAL );
						
							// 구입이 끝났다면 최종 루비값으로 변경
							csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent( csFlagDef.en_EVENT_KIND.CHIP_G_CHANGE );
							// These events make listeners refresh every currency from the member
							// info just set.
							csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent( csFlagDef.en_EVENT_KIND.CHIP_R_CHANGE );
							csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent( csFlagDef.en_EVENT_KIND.RUBY_CHANGE );
							csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent( csFlagDef.en_EVENT_KIND.INSU_CHANGE );
							
							// 획득창 팝업
							csPopupGainItem_Dealer.PURCHASED_IDX	= nIDX;
							FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_DEALER );
						}
					}
				}
			}

			// 다시 요청 가능하도록 변경
			m_bReqServ	= false;
		}
	}





	/// <summary>
	/// Entry-card purchase; the shared flag guards against starting a second chain.
	/// </summary>
	public void PurchaseCharmCard( int nIDX )
	{
		// 함수 호출 전에 false일때 호출 하지만 안전을 위해..
		if( m_bReqServ == true )
			return;
		
		// 요청 시작
		m_bReqServ = true;
		
		StartCoroutine( Co_ReqServ_PurchaseCharmCard( nIDX ) );
	}
	
	private IEnumerator Co_ReqServ_PurchaseCharmCard( int nIDX )
	{
		{
			bool bPurchaseceState	= false;
			// 구입 요청 서버에...
			int nBuyType	= 2;
			// The entry card always sends buy type 2 with code 6, so nIDX only selects the gain
			// popup.
			int nBuyCode	= 6;		// 참가 카드 는 구매 코드가 고정 6입니다.
			
			bool bSuccess	= false;
			for( int ii = 0; ii < 3; ii++ )
			{
				// 요청을 한다
				csLoginManager.ReqServ_StoreBuy( csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, nBuyType.ToString(), nBuyCode.ToString() );
				
				// 데이터가 수신되기 전까지 제어를 넘긴다
				while( csWWWiki.RECV == false )
					yield return null;
				
				// 결과 코드에 따라..
				if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
				{
					bSuccess	= true;
					break;
				}
			}

			// 혹시나  실패를 하였다면..
			if( bSuccess == false )
			{
				// 구매 실패했다고 알려주고
				// UI팝업 매니저를 찾는다.
				FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.NET_ERROR );
				
				// 팝업창이 꺼지는 것을 체크한다.
				while( csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NET_ERROR )
					yield return null;
			}else
			{
				string[] rets = csWWWiki.RECV_VAL.Split( '|' );
				for( int ii = 0; ii < rets.Length; ii++ )
				{
					string[] val = rets[ii].Split( '=' );
					if( val.Length == 2 &&
					   val[0].ToLower().Contains( "buying_result" ) == true &&
					   val[1].ToLower().Contains( "success" ) == true )
					{
						bPurchaseceState	= true;
						break;
					}
				}
			}

			// 구입 성공
			if( bPurchaseceState == true )
			{
				// 유저정보 요청
				bSuccess	= false;
				for( int ii = 0; ii < 3; ii++ )
				{
					csLoginManager.ReqServ_MemberInfo( csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN );
					while( csWWWiki.RECV == false )
						yield return null;
					
					// 결과 코드에 따라..
					if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
					{
						bSuccess	= true;
						break;
					}
				}

				// 실패하였다면..
				if( bSuccess == false )
				{
					// 구매 실패했다고 알려주고
					// UI팝업 매니저를 찾는다.
					FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.NET_ERROR );
					
					// 팝업창이 꺼지는 것을 체크한다.
					while( csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NET_ERROR )
						yield return null;
				}else
				{
					// 가져온 정보를 set한다
					csLoginManager.SetMemberInfo( csWWWiki.RECV_VAL );
				}

				// 구입이 끝났다면 최종 루비값으로 변경
				csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent( csFlagDef.en_EVENT_KIND.CHIP_G_CHANGE );
				// Unlike the dealer chain, these events and the gain popup also fire when the
				// member-info refresh failed.
				csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent( csFlagDef.en_EVENT_KIND.CHIP_R_CHANGE );
				csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent( csFlagDef.en_EVENT_KIND.RUBY_CHANGE );
				csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent( csFlagDef.en_EVENT_KIND.INSU_CHANGE );
				
				// 획득창 팝업
				csPopupGainItem_Functional.PURCHASED_IDX	= nIDX;
				FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_FUNCTIONAL );
			}

			// 다시 요청 가능하도록 변경
			m_bReqServ	= false;
		}
	}



	//-----------------------------------------------------------------

	// 구입
	public void PurchaseLiquid( int nIDX )
	{
		// 함수 호출 전에 false일때 호출 하지만 안전을 위해..
		if( m_bReqServ == true )
			return;
		
		// 요청 시작
		m_bReqServ = true;
		
		StartCoroutine( Co_ReqServ_PurchaseLiquid( nIDX ) );
	}
	
	private IEnumerator Co_ReqServ_PurchaseLiquid( int nIDX )
	{
		{
			bool bPurchaseceState	= false;
			// 구입 요청 서버에...
			int nBuyType	= 2;
			// Drink codes follow the entry card's code, e.g. nIDX 1 gives code 6 and nIDX 2 gives
			// code 7.
			int nBuyCode	= 5 + nIDX;		// 음료는 5부터 시작입니다.
			
			bool bSuccess	= false;
			for( int ii = 0; ii < 3; ii++ )
			{
				// 요청을 한다
				csLoginManager.ReqServ_StoreBuy( csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, nBuyType.ToString(), nBuyCode.ToString() );
				
				// 데이터가 수신되기 전까지 제어를 넘긴다
				while( csWWWiki.RECV == false )
					yield return null;
				
				// 결과 코드에 따라..
				if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
				{
					bSuccess	= true;
					break;
				}
			}
			
			// 혹시나  실패를 하였다면..
			if( bSuccess == false )
			{
				// 구매 실패했다고 알려주고
				// UI팝업 매니저를 찾는다.
				FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.NET_ERROR );
				
				// 팝업창이 꺼지는 것을 체크한다.
				while( csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NET_ERROR )
					yield return null;
			}else
			{
				string[] rets = csWWWiki.RECV_VAL.Split( '|' );
				for( int ii = 0; ii < rets.Length; ii++ )
				{
					string[] val = rets[ii].Split( '=' );
					if( val.Length == 2 &&
						val[0].ToLower().Contains( "buying_result" ) == true &&
						val[1].ToLower().Contains( "success" ) == true )
					{
						bPurchaseceState	= true;
						break;
					}
				}
			}
			
			// 구입 성공
			if( bPurchaseceState == true )
			{
				// 유저정보 요청
				bSuccess	= false;
				for( int ii = 0; ii < 3; ii++ )
				{
					csLoginManager.ReqServ_MemberInfo( csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN );
					while( csWWWiki.RECV == false )
						yield return null;
					
					// 결과 코드에 따라..
					if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
					{
						bSuccess	= true;
						break;
					}
				}
				
				// 실패하였다면..
				if( bSuccess == false )
				{
					// 구매 실패했다고 알려주고
					// UI팝업 매니저를 찾는다.
					FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.NET_ERROR );
					
					// 팝업창이 꺼지는 것을 체크한다.
					while( csPopupMng_Store.POPUP_KIND == csFlagDef.en_STORE_POPUP_KIND.NET_ERROR )
						yield return null;
				}else
				{
					// 가져온 정보를 set한다
					csLoginManager.SetMemberInfo( csWWWiki.RECV_VAL );
				}
				
				// 구입이 끝났다면 최종 루비값으로 변경
				csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent( csFlagDef.en_EVENT_KIND.CHIP_G_CHANGE );
				csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent( csFlagDef.en_EVENT_KIND.CHIP_R_CHANGE );
				csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent( csFlagDef.en_EVENT_KIND.RUBY_CHANGE );
				csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent( csFlagDef.en_EVENT_KIND.INSU_CHANGE );
				
				// 획득창 팝업
				csPopupGainItem_Functional.PURCHASED_IDX	= nIDX;
				FindObjectOfType<csPopupMng_Store>().ShowPopup( csFlagDef.en_STORE_POPUP_KIND.GAIN_ITEM_FUNCTIONAL );
			}
			
			// 다시 요청 가능하도록 변경
			m_bReqServ	= false;
		}
	}

	/// <summary>
	/// Always returns true because it only starts the store purchase, whose result arrives
	/// elsewhere.
	/// </summary>
	public bool PurchaseRuby( int nIDX )
	{
		// 루비 구입
		AndroidManager.Instance.Buy( "ruby_" + nIDX.ToString() );

		// The return value does not report whether the purchase succeeded.
		return true;
	}


	public bool PurchasePackage( int nIDX )
	{
		// 패키지 구입
		AndroidManager.Instance.Buy( "package_" + nIDX.ToString() );

		return true;
	}

	// 씬 변경
	public void SceneChange( string StrScene )
	{
		StartCoroutine( Co_SceneChange( StrScene ) );
	}

	private IEnumerator Co_SceneChange( string StrSceneName )
	{
		// 잠시 대기
		yield return new WaitForSeconds( 0.1f );;
		
		// 해당 씬으로 이동
		Application.LoadLevel( StrSceneName );
	}
}
