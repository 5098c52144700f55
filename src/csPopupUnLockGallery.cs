/*
 * @Created		: 2014. 5. 05 
 */
using UnityEngine;
using System.Collections;

public class csPopupUnLockGallery : csPopupBase 
{
	/// <summary>
	/// This flag stops a second call from starting another request chain while one is running.
	/// </summary>
	private bool m_bReqUnLockUse;

	/// <summary>
	/// 버튼 클릭시
	/// </summary>
	/// <param name="btname">Btname.</param>
	public override void ClickButton(string btname)
	{
			if(btname.Contains("bt_close"))
			{
					ClosePopup ();
			}
	}

		/// <summary>
		/// 특정 갤러리가 해제됨을 서버에 알림
		/// </summary>
		public void ReqUnLockUse()
		{
				if (m_bReqUnLockUse) 
				{
						return;
				}
			
				m_bReqUnLockUse = true;

				StartCoroutine (Co_ReqServUnLockUse ());
		}
		
		
		/// <summary>
		/// Reports the unlocked card, then refreshes the dealer list and member info if the reply
		/// contains "true". Each request gets up to three tries. Any failure closes this popup,
		/// shows NET_ERROR and waits until it is dismissed.
		/// </summary>
		private IEnumerator Co_ReqServUnLockUse() 
		{
				yield return null;
			
				bool bSuccess = false;
			// Each try waits for RECV before checking the code; a failed code simply sends the
			// request again.
			for(int i=0; i<3; ++i)
			{
					csLoginManager.ReqServ_DealerGalleryUpdate(csMyInvenData.MYINFO.ID, 
					                                      csMyInvenData.MYINFO.USER_TOKEN,
					                                      csGalleryManager.SELECT_DEALER_IDX.ToString(),
					                                      csGalleryManager.SELECT_DEALER_NUM.ToString());
				
					while(!csWWWiki.RECV)
					{
							yield return null;
					}
				
					if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
					{
							bSuccess = true;
							break;
					}
			}
				
				if(!bSuccess)
				{
						// 네트워크 실패
						ClosePopup ();

						csPopupMng_Gallery popmng = GameObject.FindObjectOfType<csPopupMng_Gallery>();
						popmng.ShowPopup(csFlagDef.en_GALLERY_POPUP_KIND.NET_ERROR, null);

						while( csPopupMng_Gallery.POPUP_KIND == csFlagDef.en_GALLERY_POPUP_KIND.NET_ERROR)
						{
								yield return null;
						}
				}
				else
				{
						// A successful reply without "true" ends the chain here, with no refresh
						// and no close.
						if(csWWWiki.RECV_VAL.ToLower().Contains("true"))
						{
								bSuccess = false;
								
								for(int i=0; i<3; ++i)
								{
										csLoginManager.ReqServ_DealerList(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);
										
										while(!csWWWiki.RECV)
										{
												yield return null;
										}
										
										if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
										{
												bSuccess = true;
												break;
										}
								}
								
								if(!bSuccess)
								{
										// 네트워크 실패
										ClosePopup ();
										
										csPopupMng_Gallery popmng = GameObject.FindObjectOfType<csPopupMng_Gallery>();
										popmng.ShowPopup(csFlagDef.en_GALLERY_POPUP_KIND.NET_ERROR, null);
										
										while( csPopupMng_Gallery.POPUP_KIND == csFlagDef.en_GALLERY_POPUP_KIND.NET_ERROR)
										{
												yield return null;
										}
								}
								else
								{
										// The new dealer list is stored before member info is
										// requested.
										csLoginManager.SetDealerList(csWWWiki.RECV_VAL);
										
										// MEMBER INFO
										bSuccess = false;
										for(int i=0; i<3; ++i)
										{
												csLoginManager.ReqServ_MemberInfo(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);
												
												while(!csWWWiki.RECV)
												{
														yield return null;
												}
												
												if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
												{
														bSuccess = true;
														break;
												}
										}
										
										if(!bSuccess)
										{
												// 네트워크 실패
												ClosePopup ();
												
												csPopupMng_Gallery popmng = GameObject.FindObjectOfType<csPopupMng_Gallery>();
												popmng.ShowPopup(csFlagDef.en_GALLERY_POPUP_KIND.NET_ERROR, null);
												
												while( csPopupMng_Gallery.POPUP_KIND == csFlagDef.en_GALLERY_POPUP_KIND.NET_ERROR)
												{
														yield return null;
												}
										}
										else
										{
												csLoginManager.SetMemberInfo(csWWWiki.RECV_VAL);
												
												// 팝업 닫기
												ClosePopup ();
										}
								}
				}
		}
		
		// Every path ends here, so unlocking can be requested again.
		m_bReqUnLockUse = false;
}
}
