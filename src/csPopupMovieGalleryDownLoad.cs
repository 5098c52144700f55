/*
 * @Created		: 2014. 7. 17 
 * @Locaton	백그라운드에서 미리 MP4 다운로드 
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Downloads the three bundles of one clip (ingame, store, mainmenu) in that order and reports true
/// to the receiver only if none of them returned an error.
/// </summary>
public class csPopupMovieGalleryDownLoad : csPopupBase 
{
		/// <summary>
		/// Static so the caller can set it through DOWNLOAD_INFO before the popup is shown;
		/// ShowPopup reads it right away.
		/// </summary>
		private static st_PatchInfo m_stDownLoadInfo;
		private UILabel	m_Com_State_Part;
		private UIProgressBar	m_Com_Progress;
	
	private WWW www;
	private float m_fPartProgress;
	private bool  m_bRetVal;

	public static st_PatchInfo DOWNLOAD_INFO
	{
			set
			{
					m_stDownLoadInfo = value;
			}
	}
	
	/// <summary>
	/// 팝업바로 에니메이션 호출
	/// </summary>
	/// <param name="objRcv">Object rcv.</param>
	public override void ShowPopup(GameObject objRcv)
	{//오버라이드
			base.ShowPopupEx (objRcv, false);

			m_Com_State_Part = m_Obj_bg.FindChild ("txt_state_part").GetComponent<UILabel>();
			m_Com_Progress = m_Obj_bg.FindChild("bg_progress").FindChild("progress").GetComponent<UIProgressBar>();
			
			m_bRetVal = false;//리턴값을 초기화
			// The coroutine sets m_bRetVal back to true as it starts, so the false set just above
			// only lasts until then.
			StartCoroutine (Co_MVDownLoad (m_stDownLoadInfo));
	}
	
	/// <summary>
	/// 버튼 클릭시
	/// </summary>
	/// <param name="btname">Btname.</param>
	public override void ClickButton(string btname)
	{
	}

	/// <summary>
	/// 데이터 보내기
	/// </summary>
	public override void SendRcvData()
	{
			if(m_ObjRcv)
			{
					m_ObjRcv.SendMessage ("PopupRcv", m_bRetVal);
			}
	}

	private void	Update()
	{
			if(m_Com_State_Part != null)
			{
				// Progress is rounded to two decimals and then scaled, so 0.4567 shows as
				// "DownLoading(46%)".
				m_Com_State_Part.text = "DownLoading(" + 
						Mathf.RoundToInt( ( ( float )System.Math.Round( m_fPartProgress, 2) ) * 100.0f  ) + 
						"%)";
			}
	
			if(m_Com_Progress != null)
			{
				m_Com_Progress.value = m_fPartProgress;
			}
	}

	/// <summary>
	/// A part whose URL is empty is skipped and does not count as a failure. A failed part sets the
	/// result to false, but the later parts are still fetched.
	/// </summary>
	private IEnumerator Co_MVDownLoad(st_PatchInfo info)
	{
			m_bRetVal = true;//초기값 true
		  
			www = null;

			string Url = info.m_StrURL_InGame;
			if(Url.Length > 0)
			{
					using(www = new WWW(Url))
					{ // 새롭게 www 인스턴스를 할당한다. url은 웹서버 주소. 완료되면 자동으로 dispose된다.
							// Copies the progress every frame so Update can draw it; the bar
							// starts again from zero for each part.
							while(!www.isDone)
							{
									m_fPartProgress = www.progress;
									yield return null;
							}
							yield return www;
							if( www.error != null ) 
							{ // 에러 발생시 체크.
									m_bRetVal = false;
							} 
							else
							{ // 완료라면
									// The file name joins a part prefix, the clip name and that
									// part's extension, so the three parts of one clip never
									// overwrite each other.
									csPatchManager.SaveAssetBundle(www.bytes, "ingame_" + info.m_StrName + info.m_StrExt_InGame); // www.data의 바이너리 데이터를 파일로 씀
									System.GC.Collect ();//메모리 처리
									if(www.assetBundle!=null){www.assetBundle.Unload(true);}
									www.Dispose();
									www = null;
							}
					}
			}

			Url = info.m_StrURL_Store;
			if(Url.Length > 0)
			{
					using(www = new WWW(Url))
					{ // 새롭게 www 인스턴스를 할당한다. url은 웹서버 주소. 완료되면 자동으로 dispose된다.
							while(!www.isDone)
							{
									m_fPartProgress = www.progress;
									yield return null;
							}
							yield return www;
							if( www.error != null ) 
							{ // 에러 발생시 체크.
									m_bRetVal = false;
							} 
							else
							{ // 완료라면
									csPatchManager.SaveAssetBundle(www.bytes, "store_" + info.m_StrName + info.m_StrExt_Store); // www.data의 바이너리 데이터를 파일로 씀
									System.GC.Collect ();//메모리 처리
									if(www.assetBundle!=null){www.assetBundle.Unload(true);}
									www.Dispose();
									www = null;
							}
					}
			}
			
			Url = info.m_StrURL_MainMenu;
			if(Url.Length > 0)
			{
					using(www = new WWW(Url))
					{ // 새롭게 www 인스턴스를 할당한다. url은 웹서버 주소. 완료되면 자동으로 dispose된다.
							while(!www.isDone)
							{
									m_fPartProgress = www.progress;
									yield return null;
							}
							yield return www;
							if( www.error != null ) 
							{ // 에러 발생시 체크.
									m_bRetVal = false;
							} 
							else
							{ // 완료라면
									csPatchManager.SaveAssetBundle(www.bytes, "mainmenu_" + info.m_StrName + info.m_StrExt_MainMenu); // www.data의 바이너리 데이터를 파일로 씀
									System.GC.Collect ();//메모리 처리
									if(www.assetBundle!=null){www.assetBundle.Unload(true);}
									www.Dispose();
									www = null;
							}
					}
			}

			// The saved version list is only changed when every part succeeded, so after a partial
			// failure the clip still counts as outdated and will be fetched again.
			if (m_bRetVal) 
			{
					csUpdateInfo.ReplaceAssetBundle_Info (info);
					csGalleryManager.HT_LOCAL_MVLIST[info.m_StrName] = info.m_nVer.ToString();
					csPatchManager.SaveGalleryMVList (csGalleryManager.HT_LOCAL_MVLIST);
					m_fPartProgress = 1.0f;
			}

			// Closing the popup leads to SendRcvData, which passes m_bRetVal back to the item that
			// opened the popup.
			ClosePopup ();
			yield return null;
	}

}
