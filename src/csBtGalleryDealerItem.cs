/*
 * @Created		: 2014. 5. 06 
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One card button in a dealer's gallery grid. It redraws when the selected dealer, selected card
/// or key count changes, and on click opens the purchase, unlock, movie or download popup.
/// </summary>
public class csBtGalleryDealerItem : csButtonBase 
{
		/// <summary>
		/// The cached values below are compared each frame with the shared ones. The -1 starting
		/// values force a refresh on the first Update that finds the bundles loaded.
		/// </summary>
		private int m_nKeyCnt;
		private int m_nSelDealerIDX = -1;
		private int m_nSelDealerNum = -1;
		/// <summary>
		/// The 1-based card number, taken from the object name.
		/// </summary>
		private int m_nNum;
		private csMyInvenData.csDealerData m_Data;
		private bool	m_bUnLock;
		
		private AssetBundle m_ab_dealer;
		private UIAtlas	m_atl_dealer;
		private UIAtlas	m_atl_dealer_s;

		private csGalleryManager m_ComMng;
	
		/// <summary>
		/// Set while the unlock popup is showing, so one refresh runs after it closes even if
		/// nothing else changed.
		/// </summary>
		private bool	m_bUnLockPopup;
		/// <summary>
		/// Filled by CheckHaveLocalMVFile when a newer movie is found, and handed to the download
		/// popup later.
		/// </summary>
		private st_PatchInfo	req_mv_info;
	
		private void Start()
		{
				base.Start ();

				m_ComMng = GameObject.FindObjectOfType<csGalleryManager>();

				m_nKeyCnt = csMyInvenData.DEALERKEY_CNT;
				// For example "Item_3" gives 3; int.Parse throws on any other name pattern.
				m_nNum = int.Parse (gameObject.name.Replace ("Item_", string.Empty));
		}

		private void	Update()
		{
				//UnLock Popup
				if (csPopupMng_Gallery.POPUP_KIND == csFlagDef.en_GALLERY_POPUP_KIND.UNLOCK) 
				{
						// No redraw happens while the unlock popup is open.
						m_bUnLockPopup = true;
						return;
				}
				
				if(m_bUnLockPopup
				        || csGalleryManager.SELECT_DEALER_IDX != m_nSelDealerIDX
				        || csGalleryManager.SELECT_DEALER_NUM != m_nSelDealerNum
				        || csMyInvenData.DEALERKEY_CNT != m_nKeyCnt)
				{
						m_bUnLockPopup = false;
						
						// If the bundles are not loaded yet, the cached values stay stale, so the
						// refresh is retried next frame.
						if (m_ComMng.AB_LOADED) 
						{
								//딜러가 변경된경우 로드
								if(csGalleryManager.SELECT_DEALER_IDX != m_nSelDealerIDX)
								{
										// The atlases are reloaded only when the dealer changed. A
										// null bundle returns before the caches update, so the
										// load is retried on later frames.
										m_ab_dealer = csUpdateInfo.GetAssetBundle("gallery_dealers", PATCHINFO_KIND.MAINMENU);
										if(m_ab_dealer == null)
										{
												return;
										}
										
										m_atl_dealer = (UIAtlas)m_ab_dealer.Load("ngui_atl_gal_dealers", typeof(UIAtlas));
										m_atl_dealer_s = (UIAtlas)m_ab_dealer.Load("ngui_atl_gal_dealers_s", typeof(UIAtlas));
								}

								//갤러리 열렀는지 키체크
								m_nKeyCnt = csMyInvenData.DEALERKEY_CNT;
								m_nSelDealerIDX = csGalleryManager.SELECT_DEALER_IDX;
								m_nSelDealerNum = csGalleryManager.SELECT_DEALER_NUM;
								
								SpriteChange ();
						}
				}
		}
	
		private void SpriteChange()
		{
				m_Data = csMyInvenData.MYDEALER_INFO.GetDealerData (m_nSelDealerIDX);

				// The selected card gets "box_CardOpen"; the rest get "box_CardOpen02".
				string	StrBoxName = (m_nSelDealerNum == m_nNum) ? "box_CardOpen" : "box_CardOpen02";
				
				GetComponent<UIButton> ().normalSprite = StrBoxName;
				GetComponent<UIButton> ().hoverSprite = StrBoxName;
				GetComponent<UIButton> ().pressedSprite = StrBoxName;
				GetComponent<UIButton> ().disabledSprite = StrBoxName;
				
				// ArrChMovie_UnLock is 0-based while card numbers start at 1, so Item_1 reads
				// entry 0.
				int index = m_nNum - 1;
				m_bUnLock = (bool)m_Data.ArrChMovie_UnLock [index];
				
				Transform ico_tr = transform.FindChild ("ico");
				// Unlocked cards use the full dealer atlas and locked ones use the "_s" atlas.
				ico_tr.GetComponent<UISprite> ().atlas = (m_bUnLock) ? m_atl_dealer : m_atl_dealer_s;
				ico_tr.GetComponent<UISprite> ().spriteName = csFlagDef.GetSpName_Gal_ICO (m_bUnLock, m_nSelDealerIDX, m_nNum);
				
				Transform state_tr = transform.FindChild ("state");
				state_tr.GetComponent<UISprite> ().spriteName = (m_bUnLock) ? "btn_gallery_play" : "btn_lock";
		}
	
		private void OnClick()
		{
				base.OnClick ();

				if (!m_ComMng.AB_LOADED) 
				{
						return;
				}
				
				// The selection is stored before any check, so popups opened below see this card
				// as selected.
				csGalleryManager.SELECT_DEALER_NUM = m_nNum;

				
				// The checks run in order: dealer purchased, then card unlocked, then movie up to
				// date.
				if (!m_Data.bPurchased) {
				
						GameObject.FindObjectOfType<csPopupMng_Gallery> ().ShowPopup (csFlagDef.en_GALLERY_POPUP_KIND.PURCHASE, null);
						return;
				}
				//최초 한번 보는거면 팝업호출
				if (!m_bUnLock) {
						// With keys left, the unlock popup is offered; with none, the no-key popup
						// opens.
						if (csMyInvenData.DEALERKEY_CNT > 0) {
								GameObject.FindObjectOfType<csPopupMng_Gallery> ().ShowPopup (csFlagDef.en_GALLERY_POPUP_KIND.UNLOCK, null);
						} else {
								GameObject.FindObjectOfType<csPopupMng_Gallery> ().ShowPopup (csFlagDef.en_GALLERY_POPUP_KIND.NOHAVE_UNLOCK, null);
						}
				} else {

						// A true result means a local entry exists and is at least the server
						// version. Otherwise this object is passed as the receiver so the request
						// popup can send PopupRcv back.
						if (CheckHaveLocalMVFile (csPopupMovieGallery.GetString_MovieName ().Replace (".mp4", string.Empty), ref req_mv_info)) {
								//MP4있음
								GameObject.FindObjectOfType<csPopupMng_Gallery> ().ShowPopup (csFlagDef.en_GALLERY_POPUP_KIND.MOVIE, null);
						} else {
								//MP4 없음
								GameObject.FindObjectOfType<csPopupMng_Gallery> ().ShowPopup (csFlagDef.en_GALLERY_POPUP_KIND.MOVIE_DOWNLOAD_REQUEST, base.gameObject);
						}
				}
		}

	/// <summary>
	/// Popups call this through SendMessage; the current popup kind tells which answer bReq is.
	/// </summary>
	public void PopupRcv(bool bReq)
	{
			if (csPopupMng_Gallery.POPUP_KIND == csFlagDef.en_GALLERY_POPUP_KIND.MOVIE_DOWNLOAD_REQUEST) 
			{
					if(bReq)
					{
							StartCoroutine(Co_PopupMVDownLoad());
					}
			} 
			else if (csPopupMng_Gallery.POPUP_KIND == csFlagDef.en_GALLERY_POPUP_KIND.MOVIE_DOWNLOAD) 
			{
				 // bReq here is the download result: true opens the movie, false shows a network
				 // error.
				 StartCoroutine( Co_RcvPopup( bReq ) );
			}
	}

	/// <summary>
	/// Waits for the request popup to close fully before opening the download popup with
	/// req_mv_info.
	/// </summary>
	private IEnumerator	Co_PopupMVDownLoad()
	{
			while (csPopupMng_Gallery.POPUP_KIND != csFlagDef.en_GALLERY_POPUP_KIND.NONE)
			{
					yield return null;
			}

			csPopupMovieGalleryDownLoad.DOWNLOAD_INFO = req_mv_info;
			GameObject.FindObjectOfType<csPopupMng_Gallery>().ShowPopup(csFlagDef.en_GALLERY_POPUP_KIND.MOVIE_DOWNLOAD, this.gameObject);
	}
	
	private IEnumerator	Co_RcvPopup(bool bReq)
	{
			while (csPopupMng_Gallery.POPUP_KIND != csFlagDef.en_GALLERY_POPUP_KIND.NONE)
			{
					yield return null;
			}

			if (bReq)
			{
					GameObject.FindObjectOfType<csPopupMng_Gallery>().ShowPopup(csFlagDef.en_GALLERY_POPUP_KIND.MOVIE, null);
			}
			else
			{
					GameObject.FindObjectOfType<csPopupMng_Gallery>().ShowPopup(csFlagDef.en_GALLERY_POPUP_KIND.NET_ERROR, null);
			}
	}

		/// <summary>
		/// 로컬에 특정 MV파일이 있는지 체크
		/// </summary>
		/// <param name="StrMVName">MV name.</param>
		/// <param name="ref_info">Patch info to download.</param>
		private bool	CheckHaveLocalMVFile(string StrMVName, ref st_PatchInfo ref_info)
		{
				// Finds the first server entry whose name is contained in the movie name. It
				// returns true only if that entry's local version is current. If no entry matches,
				// it returns false and leaves ref_info unchanged.
				bool	bRetVal = false;

				string	StrSubMarket = string.Empty;
				// The "android" child of each url node is the only one read.
				StrSubMarket = "android";

				bool	bCheck = false;
				foreach(System.Xml.XmlNode node in m_ComMng.ARR_SRV_MVLIST)
				{
						System.Xml.XmlNodeList nodeAry = node.SelectNodes("code");
						foreach(System.Xml.XmlNode code in nodeAry)
						{
								System.Xml.XmlNode verNode = code.SelectSingleNode("ver");
								
								//저장될 맵 이름
								string StrName = code.Attributes["name"].InnerText.ToLower();
								
								int nVer = int.Parse(verNode.InnerText);
								
								// The match is a case-insensitive substring test, so a short entry
								// name can match a longer movie name.
								if(StrMVName.ToLower().Contains(StrName))
								{
										//ingame
										System.Xml.XmlNode ingame = code.SelectSingleNode("ingame");
										System.Xml.XmlNode ingame_ext = ingame.SelectSingleNode("ext");
										string StrURL_InGame_Ext = ingame_ext.Attributes["name"].InnerText.ToLower();

										System.Xml.XmlNode ingame_url = ingame.SelectSingleNode("url");
										string StrURL_InGame = ingame_url.SelectSingleNode(StrSubMarket).InnerText.TrimStart().TrimEnd();
										
										//store
										System.Xml.XmlNode store = code.SelectSingleNode("store");
										System.Xml.XmlNode store_ext = store.SelectSingleNode("ext");
										string StrURL_Store_Ext = store_ext.Attributes["name"].InnerText.ToLower();

										System.Xml.XmlNode store_url = store.SelectSingleNode("url");
										string StrURL_Store = store_url.SelectSingleNode(StrSubMarket).InnerText.TrimStart().TrimEnd();
										
										//mainmenu
										System.Xml.XmlNode mainmenu = code.SelectSingleNode("mainmenu");
										System.Xml.XmlNode mainmenu_ext = mainmenu.SelectSingleNode("ext");
										string StrURL_MainMenu_Ext = mainmenu_ext.Attributes["name"].InnerText.ToLower();
										
										System.Xml.XmlNode mainmenu_url = mainmenu.SelectSingleNode("url");
										string StrURL_MainMenu = mainmenu_url.SelectSingleNode(StrSubMarket).InnerText.TrimStart().TrimEnd();
										
										
										// 최신 정보인지 체크
										object obj = csGalleryManager.HT_LOCAL_MVLIST[StrName];

										bool bNewVer = false;
										if(obj == null)
										{
												bNewVer = true;
										}
										else if(int.Parse( (string)obj ) < nVer)
										{
												bNewVer = true;
										}
										
										// 신버전이라면 다운로드 목록에 추가
										st_PatchInfo Info = new st_PatchInfo();
										Info.m_nVer = nVer;
										Info.m_StrName = StrName;
										Info.m_StrURL_InGame = StrURL_InGame;
										Info.m_StrURL_Store = StrURL_Store;
										Info.m_StrURL_MainMenu = StrURL_MainMenu;
										//확장자 ExtName
										Info.m_StrExt_InGame = StrURL_InGame_Ext;
										Info.m_StrExt_Store = StrURL_Store_Ext;
										Info.m_StrExt_MainMenu = StrURL_MainMenu_Ext;
										
										// A newer version is registered in the update info,
										// replacing any entry of the same name, and returned
										// through ref_info.
										if(bNewVer)
										{
												ref_info = Info;
												// 만약 Assetbudle 박스에 이미 존재하는 파일이라면 지우고 다시 넣는다
												if(csUpdateInfo.IsContainAssetBundle_Info(ref_info.m_StrName))
												{
														csUpdateInfo.ReplaceAssetBundle_Info(Info);
												}
												else
												{
														csUpdateInfo.SetAssetBundle_Info(Info);
												}
										}
										else
										{
												bRetVal = true;
										}
										
										bCheck = true;
										
										// This only leaves the code loop; the flag below ends the
										// file loop as well.
										break;
								}
						}
						
						// The inner break only leaves the code loop; this flag also ends
						// the outer file loop.
						if(bCheck)
						{
								break;
						}
				}

				return bRetVal;
			}

		/// <summary>
		/// 다운로드 된 MV 파일 저장
		/// </summary>
		/// <param name="byteData">Byte data.</param>
		/// <param name="fileName">File name.</param>
		private void SaveAssetBundle(byte[] byteData, string fileName)
		{
				string  StrDir = string.Empty;
				StrDir = Application.persistentDataPath;
				
				using(System.IO.FileStream file = new System.IO.FileStream(StrDir + "/" + fileName, System.IO.FileMode.Create))
				{
						file.Seek (0, System.IO.SeekOrigin.Begin);
						file.Write(byteData, 0, byteData.Length);
				}
		}

}
