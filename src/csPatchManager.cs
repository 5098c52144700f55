/*
 * Runs the launcher's startup chain: registers the GCM ID, reads server notices, checks versions,
 * downloads changed asset bundles, then switches to the login scene. Awake loads the language
 * table, options, stored versions and saved GCM state from text files in persistentDataPath. Start
 * launches Co_GCMInfo, which starts Co_NoticeCheck, which starts Update_Patch_Check; that
 * coroutine either hands queued items to Patch_Processing or calls SceneChange_Login directly when
 * nothing is queued. Server calls go through csLoginManager and are polled through csWWWiki.RECV
 * each frame, and failures open csPopupMng_Patch popups that the coroutines wait on. State text
 * and progress sit in fields read through the four properties, and static helpers save and load
 * options, gallery state, event pages and GCM state as small line-based files.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Each coroutine here starts the next stage when its own work ends, so the stages run as one chain
/// rather than side by side.
/// </summary>
public class csPatchManager : MonoBehaviour 
{
	#region [ Type Define ]

	/// <summary>
	/// Keys of m_HtNotice, which keeps at most one notice per kind. SERV_CHECK comes from 'chk'
	/// records and INFO from 'not' records. EVENT1 to EVENT5 are slots that 'web' records fill in
	/// order.
	/// </summary>
	public enum NOTICE_KIND
	{
		NONE,

		SERV_CHECK,
		INFO,

		EVENT1,
		EVENT2,
		EVENT3,
		EVENT4,
		EVENT5,
	}

	/// <summary>
	/// Immutable notice record built by Co_NoticeCheck. Any time the server omits stays
	/// DateTime.MinValue, and for non-check kinds so does any time sent as 'none' or as an empty
	/// value.
	/// </summary>
	public struct st_Notice
	{
		private NOTICE_KIND m_enKind;
		
		private string m_StrTitle;
		private string m_StrContents;
		
		private System.DateTime m_dtStart;
		private System.DateTime m_dtEnd;
		private System.DateTime m_dtCheck;
		/// <summary>
		/// The server's current time as sent with the notice. The server-check test measures every
		/// other time against this value, not against the device clock.
		/// </summary>
		private System.DateTime m_dtNow;

		public st_Notice( NOTICE_KIND kind, string StrTitle, string StrContents, System.DateTime dtStart, System.DateTime dtEnd, System.DateTime dtCheck, System.DateTime dtNow )
		{
			m_enKind	   = kind;

			m_StrTitle	   = StrTitle;
			m_StrContents  = StrContents;

			m_dtStart	   = dtStart;
			m_dtEnd		   = dtEnd;
			m_dtCheck	   = dtCheck;
			m_dtNow		   = dtNow;
		}

		public NOTICE_KIND KIND			{ get { return m_enKind;		} }
		public string TITLE				{ get { return m_StrTitle;		} }
		public string CONTENTS			{ get { return m_StrContents;	} }
		public System.DateTime START_TIME		{ get { return m_dtStart;		} }
		public System.DateTime END_TIME		{ get { return m_dtEnd;			} }
		public System.DateTime CHECK_TIME	{ get { return m_dtCheck;		} }
		public System.DateTime NOW_TIME	{ get { return m_dtNow;			} }
	}

	#endregion

	#region [ Variable ]

		//패치목록
		private ArrayList m_UpdatePatchList;

		//패치 프로세스 변수처리
		private int m_nNowListIDX;
		/// <summary>
		/// Count of files saved so far across all patch items. It is the numerator in the
		/// part-state text.
		/// </summary>
		private int m_nNowPatchCnt;
		/// <summary>
		/// Number of non-empty download URLs across every queued patch item, summed in
		/// Update_Patch_Check. It is the denominator in the part-state text.
		/// </summary>
		private int m_nTotalPatchCnt;

		//필수패치 플래그
		private bool m_bNeedUpdate = false;

		//페치 프로그래스 변수선언
		private float m_fTotalProgress;
		private float m_fPartProgress;

		//로컬 Code 버전
		private Hashtable m_HtLocalCodeVers = new Hashtable();

		//상태 정보
		private string m_StrTotalState = string.Empty;
		private string m_StrPartState = string.Empty;

		//W3 처리
		private WWW www;

		//공지사항
		public static Hashtable m_HtNotice = new Hashtable();

		//GCM 상태
		private static bool m_bGCMSaveState = false;

	#endregion

	#region [ Property ]

		/// <summary>
		/// Read-only views of the state text and progress fields that the patch coroutines rewrite
		/// as they go. Both progress values stay within 0..1.
		/// </summary>
		public string TOTAL_STATE	{ get{ return m_StrTotalState; } }
		public string PART_STATE	{ get{ return m_StrPartState; } }
		public float TOTAL_PROGRESS	{ get{ return m_fTotalProgress; } }
		public float PART_PROGRESS	{ get{ return m_fPartProgress; } }

	#endregion

	#region [ Awake / Start ]

		//	Awake
		private void Awake()
		{
			//언어팩 로딩.
			csLanguageMng.LoadFile();

			// Awake runs before any Start, so the language table, options, stored versions and
			// saved GCM state are all loaded before Co_GCMInfo reads m_bGCMSaveState and before
			// the coroutines call GetText.
			csLineTipMng.LoadFile();

			//옵션로딩
			LoadOptionInfo();

			//버전 정보 확인 및 로딩.
			LoadVersionInfo();

			//GCM 로딩
			LoadGCMInfo();
		}

		//	Start
		private void Start()
		{
			//GCM ID 체크
			StartCoroutine( Co_GCMInfo() );
		}

	#endregion

	#region [ GCM ] & Notice - NetPathcher

		//	GCM Info
		private IEnumerator Co_GCMInfo()
		{
			yield return null;

			//GCM 상태
			csDeviceInfo device_info = GameObject.Find( "DeviceInfo" ).GetComponent<csDeviceInfo>();
			// The request completes asynchronously: IS_RCV turns true when the reply arrives, and
			// RCV_VAL then holds it. The loop below yields once per frame until then, with no
			// timeout.
			device_info.GetGCMInit();
			while( !device_info.IS_RCV )
			{
				yield return null;
			}

			// The reply is expected as two '|'-separated fields, a flag and the GCM ID. Any other
			// field count skips registration entirely, but the notice check still starts.
			string[] StrVals = device_info.RCV_VAL.Split( '|' );
			if( StrVals.Length == 2 )
			{
				bool bRegistry = false;
				// Before any successful save, a non-empty ID is enough to register. Once the state
				// has been saved, registration repeats only when the first field is '1'. Example:
				// the reply '0|abc' registers on a first run, but not after state:True has been
				// stored.
				if( !m_bGCMSaveState )
				{
					if( StrVals[1].Length > 0 )
					{
						bRegistry = true;
					}
				}
				else
				{
					if( ( StrVals[0] == "1" ) && ( StrVals[1].Length > 0 ) )
					{
						bRegistry = true;
					}
				}

				if( bRegistry )
				{
					string StrGCMID   = StrVals[1];
					string StrDeviceID = SystemInfo.deviceUniqueIdentifier;
					csLoginManager.ReqServ_GCMInsert( StrGCMID, StrDeviceID );
					while( !csWWWiki.RECV ) yield return null;
					
					// Only a server S_OK sets and persists the saved state. After a failed insert
					// the flag stays false, so the next launch registers again whenever the ID is
					// non-empty.
					if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
					{
						m_bGCMSaveState = true;
						SaveGCMInfo();
					}
				}
			}
			
			//웹 공지사항
			StartCoroutine( Co_NoticeCheck() );
		}

		//	공지사항 정보 체크
		private IEnumerator Co_NoticeCheck()
		{
			// The table is static, so it is emptied first to keep notices from an earlier run of
			// this coroutine in the same process from lingering.
			m_HtNotice.Clear();
			
			bool bSuccess = false;
			// Up to three attempts. Each one waits for csWWWiki.RECV before reading the code, and
			// the first S_OK ends the loop.
			for( int i=0; i<3; ++i )
			{
				csLoginManager.ReqServ_Notice();

				while( !csWWWiki.RECV ) yield return null;
				
				if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
				{
					bSuccess = true;
					break;
				}
			}

			// After three failures the network-error popup is shown and the coroutine waits for it
			// to close. m_HtNotice then stays empty, so no server check or event page follows, but
			// the patch check still starts.
			if( !bSuccess )
			{
				csPopupMng_Patch comp = FindObjectOfType<csPopupMng_Patch>();
				comp.ShowPopup( csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR, null );

				while( csPopupMng_Patch.POPUP_KIND == csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR ) 
				{
					yield return null;
				}
			}
			else
			{
				// The body is cut at each 'Flag=' marker, so each piece is one record: a kind
				// token followed by '|'-separated key=value fields. Example:
				// 'Flag=not|title=A|contents=B' yields the piece 'not|title=A|contents=B'.
				string[] sep = new string[] { "Flag=" };
				string StrVal = csWWWiki.RECV_VAL.TrimStart().TrimEnd();
				string[] rets = StrVal.Split( sep, System.StringSplitOptions.RemoveEmptyEntries );
				for( int i=0; i<rets.Length; ++i )
				{					
					string[] vals = rets[i].Split( '|' );
					// The kind token is compared case-insensitively. Pieces with any other token
					// are ignored.
					if( vals[0].ToLower().CompareTo( "chk" ) == 0 )
					{
						NOTICE_KIND enKind	   = NOTICE_KIND.SERV_CHECK;
						string      StrTitle   = string.Empty;
						string      StrContents= string.Empty;
						System.DateTime dtStart		= System.DateTime.MinValue;
						System.DateTime dtEnd		= System.DateTime.MinValue;
						System.DateTime dtCheck	= System.DateTime.MinValue;
						System.DateTime dtNow		= System.DateTime.MinValue;
						for( int j=0; j<vals.Length; ++j )
						{
							// Only the text between the first and second '=' becomes the value, so
							// a value that itself contains '=' is cut short. Keys are matched with
							// Contains, so the first branch whose name appears in the key wins.
							// The bare kind token matches none of them.
							string[] detail_vals = vals[j].Split( '=' );
							if( detail_vals[0].ToLower().Contains( "title" ) )
							{
								StrTitle = detail_vals[1];
							}
							else if( detail_vals[0].ToLower().Contains( "contents" ) )
							{
								StrContents = detail_vals[1];
							}
							else if( detail_vals[0].ToLower().Contains( "start_time" ) )
							{
								// Check records parse their times unconditionally, so a 'none' or
								// empty value here makes Convert.ToDateTime throw.
								dtStart = Convert.ToDateTime( detail_vals[1] );
							}
							else if( detail_vals[0].ToLower().Contains( "end_time" ) )
							{
								dtEnd = Convert.ToDateTime( detail_vals[1] );
							}
							else if( detail_vals[0].ToLower().Contains( "check_time" ) )
							{
								dtCheck = Convert.ToDateTime( detail_vals[1] );
							}
							else if( detail_vals[0].ToLower().Contains( "now_time" ) )
							{
								dtNow = Convert.ToDateTime( detail_vals[1] );
							}
						}

						st_Notice stNotice = new st_Notice( enKind, StrTitle, StrContents, dtStart, dtEnd, dtCheck, dtNow );
						// A second record of the same kind is dropped, so the first one received
						// wins.
						if( !m_HtNotice.ContainsKey( stNotice.KIND ) )
						{
							m_HtNotice.Add( stNotice.KIND, stNotice );
						}
					}
					else if( vals[0].ToLower().CompareTo( "not" ) == 0 )
					{
						NOTICE_KIND enKind	   = NOTICE_KIND.INFO;
						string      StrTitle   = string.Empty;
						string      StrContents= string.Empty;
						System.DateTime dtStart		= System.DateTime.MinValue;
						System.DateTime dtEnd		= System.DateTime.MinValue;
						System.DateTime dtCheck	= System.DateTime.MinValue;
						System.DateTime dtNow		= System.DateTime.MinValue;
						for( int j=0; j<vals.Length; ++j )
						{
							string[] detail_vals = vals[j].Split( '=' );
							if( detail_vals[0].ToLower().Contains( "title" ) )
							{
								StrTitle = detail_vals[1];
							}
							else if( detail_vals[0].ToLower().Contains( "contents" ) )
							{
								StrContents = detail_vals[1];
							}
							else if( detail_vals[0].ToLower().Contains( "start_time" ) )
							{
								// Unlike check records, a 'none' or empty value here leaves the
								// time at DateTime.MinValue instead of being parsed.
								if( !detail_vals[1].ToLower().Contains( "none" ) && ( detail_vals[1].Length > 0 ) )
								{
									dtStart = Convert.ToDateTime( detail_vals[1] );
								}
							}
							else if( detail_vals[0].ToLower().Contains( "end_time" ) )
							{
								if( !detail_vals[1].ToLower().Contains( "none" ) && ( detail_vals[1].Length > 0 ) )
								{
									dtEnd = Convert.ToDateTime( detail_vals[1] );
								}
							}
							else if( detail_vals[0].ToLower().Contains( "check_time" ) )
							{
								if( !detail_vals[1].ToLower().Contains( "none" ) && ( detail_vals[1].Length > 0 ) )
								{
									dtCheck = Convert.ToDateTime( detail_vals[1] );
								}
							}
							else if( detail_vals[0].ToLower().Contains( "now_time" ) )
							{
								if( !detail_vals[1].ToLower().Contains( "none" ) && ( detail_vals[1].Length > 0 ) )
								{
									dtNow = Convert.ToDateTime( detail_vals[1] );
								}
							}
						}

						st_Notice stNotice = new st_Notice( enKind, StrTitle, StrContents, dtStart, dtEnd, dtCheck, dtNow );
						if( !m_HtNotice.ContainsKey( stNotice.KIND ) )
						{
							m_HtNotice.Add( stNotice.KIND, stNotice );
						}
					}
					else if( vals[0].ToLower().CompareTo( "web" ) == 0 )
					{
						// Web records take the first free slot from EVENT1 to EVENT5. When all
						// five are stored the kind stays EVENT5, which is already taken, so the
						// ContainsKey test below drops a sixth web record and any after it.
						NOTICE_KIND enKind	   = NOTICE_KIND.EVENT1;
						if( m_HtNotice.Contains( enKind ) )
						{
							enKind = NOTICE_KIND.EVENT2;
							if( m_HtNotice.Contains( enKind ) )
							{
								enKind = NOTICE_KIND.EVENT3;
								if( m_HtNotice.Contains( enKind ) )
								{
									enKind = NOTICE_KIND.EVENT4;
									if( m_HtNotice.Contains( enKind ) )
									{
										enKind = NOTICE_KIND.EVENT5;
									}
								}
							}
						}

						string      StrTitle   = string.Empty;
						string      StrContents= string.Empty;
						System.DateTime dtStart		= System.DateTime.MinValue;
						System.DateTime dtEnd		= System.DateTime.MinValue;
						System.DateTime dtCheck	= System.DateTime.MinValue;
						System.DateTime dtNow		= System.DateTime.MinValue;
						for( int j=0; j<vals.Length; ++j )
						{
							string[] detail_vals = vals[j].Split( '=' );
							if( detail_vals[0].ToLower().Contains( "title" ) )
							{
								StrTitle = detail_vals[1];
							}
							else if( detail_vals[0].ToLower().Contains( "contents" ) )
							{
								StrContents = detail_vals[1];
							}
							else if( detail_vals[0].ToLower().Contains( "start_time" ) )
							{
								if( !detail_vals[1].ToLower().Contains( "none" ) && ( detail_vals[1].Length > 0 ) )
								{
									dtStart = Convert.ToDateTime( detail_vals[1] );
								}
							}
							else if( detail_vals[0].ToLower().Contains( "end_time" ) )
							{
								if( !detail_vals[1].ToLower().Contains( "none" ) && ( detail_vals[1].Length > 0 ) )
								{
									dtEnd = Convert.ToDateTime( detail_vals[1] );
								}
							}
							else if( detail_vals[0].ToLower().Contains( "check_time" ) )
							{
								if( !detail_vals[1].ToLower().Contains( "none" ) && ( detail_vals[1].Length > 0 ) )
								{
									dtCheck = Convert.ToDateTime( detail_vals[1] );
								}
							}
							else if( detail_vals[0].ToLower().Contains( "now_time" ) )
							{
								if( !detail_vals[1].ToLower().Contains( "none" ) && ( detail_vals[1].Length > 0 ) )
								{
									dtNow = Convert.ToDateTime( detail_vals[1] );
								}
							}
						}

						st_Notice stNotice = new st_Notice( enKind, StrTitle, StrContents, dtStart, dtEnd, dtCheck, dtNow );
						if( !m_HtNotice.ContainsKey( stNotice.KIND ) )
						{
							m_HtNotice.Add( stNotice.KIND, stNotice );
						}
					}
				}
			}

			//서버점검
			bool bQuit = false;
			if( m_HtNotice.Contains( NOTICE_KIND.SERV_CHECK ) )
			{
				// The check notice is stored in csPopupServerCheck.NOTICE_INFO, and every span
				// below is read back from that copy.
				csPopupServerCheck.NOTICE_INFO = (st_Notice)m_HtNotice[ NOTICE_KIND.SERV_CHECK ];
				
				System.DateTime dtServNow		= csPopupServerCheck.NOTICE_INFO.NOW_TIME;
				System.TimeSpan sp_start		= csPopupServerCheck.NOTICE_INFO.START_TIME - dtServNow;
				System.TimeSpan sp_check		= csPopupServerCheck.NOTICE_INFO.CHECK_TIME - dtServNow;
				System.TimeSpan sp_end			= csPopupServerCheck.NOTICE_INFO.END_TIME - dtServNow;

				// Maintenance is active when it has started and not yet ended, judged by the
				// server's now time. Example: now 10:00, start 09:00 and end 12:00 give start <= 0
				// and end > 0, so the popup shows; with start 11:00 nothing is shown.
				if( ( sp_start.TotalSeconds <= 0 ) && ( sp_end.TotalSeconds > 0 ) )
				{
					csPopupMng_Patch comp = FindObjectOfType<csPopupMng_Patch>();
					comp.ShowPopup( csFlagDef.en_PATCH_POPUP_KIND.SVR_CHECK, null );
					while( csPopupMng_Patch.POPUP_KIND == csFlagDef.en_PATCH_POPUP_KIND.SVR_CHECK )
					{
						yield return null;
					}

					// After the popup closes, the spans are recomputed from NOTICE_INFO against
					// the unchanged dtServNow.
					sp_end   = csPopupServerCheck.NOTICE_INFO.END_TIME - dtServNow;
					sp_check = csPopupServerCheck.NOTICE_INFO.CHECK_TIME - dtServNow;

					// The app quits when maintenance has not ended and the check time has already
					// passed. Example: now 10:00, end 12:00 and check 09:30 quit; check 11:00 lets
					// startup continue.
					if( ( sp_end.TotalSeconds > 0 ) && ( sp_check.TotalSeconds < 0 ) )
					{
						bQuit = true;
					}
				}
			}
			
			if( bQuit )
			{
				Application.Quit();
			}
			else
			{
				// The event page list is rebuilt from this run's web notices. EVENTn gets index n,
				// the notice CONTENTS becomes the page URL, and every page starts with its
				// today-close flag off.
				csEventPageMng.ClearPageInfo();

				//이벤트 페이지 정보 적재.
				if( m_HtNotice.Contains( NOTICE_KIND.EVENT1 ) )
				{
					st_Notice notice_info = (st_Notice)m_HtNotice[ NOTICE_KIND.EVENT1 ];

					int nIDX				= 1;
					string StrURL			= notice_info.CONTENTS;
					System.DateTime dt_Start= notice_info.START_TIME;
					System.DateTime dt_End	= notice_info.END_TIME;
					System.DateTime dt_Now	= notice_info.NOW_TIME;
					bool bTodayClose		= false;
					
					csEventPageMng.AddPageInfo( nIDX, StrURL, dt_Start, dt_End, dt_Now, bTodayClose );
				}

				if( m_HtNotice.Contains( NOTICE_KIND.EVENT2 ) )
				{
					st_Notice notice_info = (st_Notice)m_HtNotice[ NOTICE_KIND.EVENT2 ];

					int nIDX				= 2;
					string StrURL			= notice_info.CONTENTS;
					System.DateTime dt_Start= notice_info.START_TIME;
					System.DateTime dt_End	= notice_info.END_TIME;
					System.DateTime dt_Now	= notice_info.NOW_TIME;
					bool bTodayClose		= false;
					
					csEventPageMng.AddPageInfo( nIDX, StrURL, dt_Start, dt_End, dt_Now, bTodayClose );
				}

				if( m_HtNotice.Contains( NOTICE_KIND.EVENT3 ) )
				{
					st_Notice notice_info = (st_Notice)m_HtNotice[ NOTICE_KIND.EVENT3 ];

					int nIDX				= 3;
					string StrURL			= notice_info.CONTENTS;
					System.DateTime dt_Start= notice_info.START_TIME;
					System.DateTime dt_End	= notice_info.END_TIME;
					System.DateTime dt_Now	= notice_info.NOW_TIME;
					bool bTodayClose		= false;
					
					csEventPageMng.AddPageInfo( nIDX, StrURL, dt_Start, dt_End, dt_Now, bTodayClose );
				}

				if( m_HtNotice.Contains( NOTICE_KIND.EVENT4 ) )
				{
					st_Notice notice_info = (st_Notice)m_HtNotice[ NOTICE_KIND.EVENT4 ];

					int nIDX				= 4;
					string StrURL			= notice_info.CONTENTS;
					System.DateTime dt_Start= notice_info.START_TIME;
					System.DateTime dt_End	= notice_info.END_TIME;
					System.DateTime dt_Now	= notice_info.NOW_TIME;
					bool bTodayClose		= false;
					
					csEventPageMng.AddPageInfo( nIDX, StrURL, dt_Start, dt_End, dt_Now, bTodayClose );
				}

				
				if( m_HtNotice.Contains( NOTICE_KIND.EVENT5 ) )
				{
					st_Notice notice_info = (st_Notice)m_HtNotice[ NOTICE_KIND.EVENT5 ];

					int nIDX				= 5;
					string StrURL			= notice_info.CONTENTS;
					System.DateTime dt_Start= notice_info.START_TIME;
					System.DateTime dt_End	= notice_info.END_TIME;
					System.DateTime dt_Now	= notice_info.NOW_TIME;
					bool bTodayClose		= false;
					
					csEventPageMng.AddPageInfo( nIDX, StrURL, dt_Start, dt_End, dt_Now, bTodayClose );
				}

				// A saved page restores its today-close flag only when its URL is still listed and
				// its saved server date equals this run's server date. Example: a page closed on
				// day D stays closed on day D but shows again on day D+1.
				ArrayList ArrLocalEvt = LoadEventPageInfo();
				for( int i=0; i<ArrLocalEvt.Count; ++i )
				{
					Debug.Log( "1.news page" );
					csEventPageMng.st_Page page = (csEventPageMng.st_Page)ArrLocalEvt[i];
					Debug.Log( "2.news page - " + page.m_StrURL );
					if( csEventPageMng.IsContain( page.m_StrURL ) )
					{
						Debug.Log( "3.news page" );
						if( page.m_bTodayClose )
						{
							Debug.Log( "4.news page" );
							csEventPageMng.st_Page store_page = csEventPageMng.GetPageInfo( page.m_StrURL );
							Debug.Log( "5.news page" );
							System.DateTime dtNow_Serv = store_page.m_dtTime_Now;
							Debug.Log( "6.news page" );
							if( dtNow_Serv.Date == page.m_dtTime_Now.Date )
							{
								Debug.Log( "7.news page" );
								store_page.m_bTodayClose = true;
								csEventPageMng.UpdatePageInfo( page.m_StrURL, store_page );
								Debug.Log( "8.news page" );
							}
						}
					}
				}

				//패치 및 씬 체인지 Coroutine
				StartCoroutine( Update_Patch_Check( csUpdateInfo.URL_UPDATE_VERSION_XML ) );
			}
		}

	#endregion

	#region [ Scene / SEM ]

		/// <summary>
		/// Saving runs synchronously before the loading coroutine starts, so the version file is
		/// written even though the scene change spans many frames.
		/// </summary>
		private void SceneChange_Login()
		{
			//패치한 Info 저장
			SaveVersionInfo();

			//Login_SceneChange
			StartCoroutine( Co_SceneChange_Login() );
		}

		private IEnumerator Co_SceneChange_Login()
		{
			//SEM
			m_StrTotalState = csLanguageMng.GetText( "T_1209" );

			// Each sound manager is instantiated and then polled each frame until its IS_AB_LOADED
			// flag is set. SEM finishes loading before BGM is created.
			GameObject SEM = CreateSEM();				//Instance SoundEffectManager
			while( !SEM.GetComponent<csSoundEffectMng>().IS_AB_LOADED ) yield return null;
			
			//BGM
			GameObject BGM = CreateBGM();				//Instance BackgroundSoundManager
			while( !BGM.GetComponent<csBGM>().IS_AB_LOADED ) yield return null;

			m_StrTotalState = csLanguageMng.GetText( "T_1210" );
			yield return null;

			//R_DATA 로드
			csABLoadManager.Instance().Add( "r_data", PATCHINFO_KIND.INGAME );
			// r_data is queued under the INGAME kind, loaded, and polled until IsLoaded. The
			// bundle is then fetched back through csUpdateInfo, and a null result skips parsing.
			csABLoadManager.Instance().Load();
			while( !csABLoadManager.Instance().IsLoaded ) yield return null;

			AssetBundle ab_r_data = csUpdateInfo.GetAssetBundle( "r_data", PATCHINFO_KIND.INGAME );
			if( ab_r_data != null )
			{
				TextAsset txt = ( ab_r_data.Load( "r_data", typeof( TextAsset ) ) ) as TextAsset;
				// Lines are split on '\n' and any stray '\r' from CRLF text is removed. Blank
				// lines, including a trailing one, are therefore skipped rather than added.
				string[] r_data = txt.text.Split( '\n' );
				for( int i=0; i<r_data.Length; ++i )
				{
					string str_r_data = r_data[i];
					str_r_data = str_r_data.Replace( "\n", string.Empty );
					str_r_data = str_r_data.Replace( "\r", string.Empty );
					if( str_r_data.Length > 0 )
					{
						csGameResultDataFile.AddData( str_r_data );
					}
				}

				// The bundle is unloaded with true, which also frees objects loaded from it, so
				// the TextAsset must not be used after this point.
				System.GC.Collect();
				ab_r_data.Unload( true );
				ab_r_data = null;
			}
			
			//IntroScene
			Application.LoadLevel( "Scene_Login" );
			yield return true;
		}

		//SEM 생성.
		private GameObject CreateSEM()
		{
			// The prefab is loaded from a Resources folder path. If it is missing, obj is null and
			// Instantiate throws.
			UnityEngine.Object obj = Resources.Load( "Sounds/Prefabs/SEM" );
			GameObject go = (GameObject)Instantiate( obj, Vector3.zero, Quaternion.identity );
			// Renaming drops the '(Clone)' suffix that Unity adds to instantiated objects.
			go.gameObject.name = "SEM";	//Set SEM Name
			return go;
		}

		//BGM 생성.
		private GameObject CreateBGM()
		{
			UnityEngine.Object obj = Resources.Load( "Sounds/Prefabs/BGM" );
			GameObject go = (GameObject)Instantiate( obj, Vector3.zero, Quaternion.identity );
			go.gameObject.name = "BGM";	//Set BackgroundSoundManager Name
			return go;
		}

	#endregion

	#region [ Save / Load ]

		public void SaveVersionInfo()
		{
			// The file holds a 'total_version:<value>' line, then one '<name>_code_version:<ver>'
			// line per entry in csUpdateInfo's patch table. LoadVersionInfo reads exactly this
			// layout back, and the file is recreated on each call, so it only ever holds the
			// latest table.
			string StrPath = Application.persistentDataPath;
			string StrFileName = "version_info.txt";
			
			FileInfo file = new FileInfo( StrPath + "/" + StrFileName );
			StreamWriter sw= null;
			if( !file.Exists )
			{
				sw = file.CreateText();
			}
			else
			{
				file.Delete();
				sw = file.CreateText();
			}

			sw.WriteLine( "total_version:" + csUpdateInfo.VALUE_TOTAL_VERSION );

			ICollection keys = csUpdateInfo.GetHashTablePatchRes().Keys;
			foreach( object key in keys )
			{
				st_PatchInfo val = (st_PatchInfo)csUpdateInfo.GetHashTablePatchRes()[ key ];
				sw.WriteLine( val.m_StrName + "_code_version:" + val.m_nVer );
			}

			sw.Close();
			sw = null;			
		}

		/// <summary>
		/// Reads the file written by SaveVersionInfo. When the file is missing, m_HtLocalCodeVers
		/// stays empty, so every code in the update XML counts as needing a download.
		/// </summary>
		private void LoadVersionInfo()
		{
			string StrPath = Application.persistentDataPath;
			string StrFileName = "version_info.txt";

			FileInfo file = new FileInfo( StrPath + "/" + StrFileName );
			StreamReader sr = null;
			if( file.Exists )
			{
				sr = file.OpenText();
			}

			if( sr != null )
			{
				string StrLine = string.Empty;
				do
				{
					StrLine = sr.ReadLine();
					if( StrLine != null )
					{
						if( StrLine.Contains( "total_version:" ) )
						{
							string StrVal = StrLine.Replace( "total_version:", string.Empty );
							if( StrVal.Length > 0 )
							{
								// Versions are compared after their dots are removed. Example: a
								// stored '1.0.5' gives 105 and a built-in '1.0.3' gives 103, so
								// the stored string is adopted. A value with non-digits makes
								// int.Parse throw.
								int nTotalVer     = int.Parse( StrVal.Replace( ".", string.Empty ) );
								int nTotalFileVer = int.Parse( csUpdateInfo.VALUE_TOTAL_VERSION.Replace( ".", string.Empty ) );
								if( nTotalVer > nTotalFileVer )
								{
									csUpdateInfo.VALUE_TOTAL_VERSION = StrVal;
								}
							}
						}
						else if( StrLine.Contains( "_code_version:" ) )
						{
							// The key is everything before '_code_version:' and the value is
							// everything after the first ':'. Example: 'card_code_version:7' gives
							// key 'card' and value '7', which stays a string until
							// Update_Patch_Check parses it.
							int nLast = StrLine.IndexOf( "_code_version:" );
							string StrKey = StrLine.Substring( 0, nLast );

							nLast = StrLine.IndexOf( ":" );
							string StrVal = StrLine.Substring( nLast + 1 );

							// Hashtable.Add throws on a repeated key, so a file that lists the
							// same name twice fails here.
							m_HtLocalCodeVers.Add( StrKey, StrVal );
						}
					}
				} while( StrLine != null );
				
				sr.Close();
				sr = null;
			}
		}

		//View State 저장
		public static void SaveGalleryMVList( Hashtable tb )
		{
			// Uses the same '<key>_code_version:<value>' layout as the version file. Every value
			// in tb must be a string, or the cast throws.
			string StrPath = Application.persistentDataPath;
			string StrFileName = "gallery_mvlist.txt";
			
			FileInfo file = new FileInfo( StrPath + "/" + StrFileName );
			StreamWriter sw= null;
			if( !file.Exists )
			{
				sw = file.CreateText();
			}
			else
			{
				file.Delete();
				sw = file.CreateText();
			}

			foreach( object key in tb.Keys )
			{
				string val = (string)tb[ key ];
				sw.WriteLine( key.ToString() + "_code_version:" + val );
			}
			
			sw.Close();
			sw = null;	
		}

		//View State 로드
		public static Hashtable LoadGalleryMVList()
		{
			// Returns an empty table when the file is absent. Keys and values come back as strings
			// whatever their types were when saved, and a repeated key throws.
			Hashtable tb = new Hashtable();

			string StrPath = Application.persistentDataPath;
			string StrFileName = "gallery_mvlist.txt";

			FileInfo file = new FileInfo( StrPath + "/" + StrFileName );
			StreamReader sr = null;
			if( file.Exists )
			{
				sr = file.OpenText();
			}

			if( sr != null )
			{
				string StrLine = string.Empty;
				do
				{
					StrLine = sr.ReadLine();
					if( StrLine != null )
					{
						if( StrLine.Contains( "_code_version:" ) )
						{
							int nLast = StrLine.IndexOf( "_code_version:" );
							string StrKey = StrLine.Substring( 0, nLast );
							
							nLast = StrLine.IndexOf( ":" );
							string StrVal = StrLine.Substring( nLast + 1 );
							
							tb.Add( StrKey, StrVal );
						}
					}
				} while( StrLine != null );
				
				sr.Close();
				sr = null;
			}

			return tb;
		}

		//옵션정보 로드 
		private void LoadOptionInfo()
		{
			// Each recognised line overwrites one csOption setting. Absent lines keep the current
			// values, and a malformed value makes bool.Parse or int.Parse throw.
			string StrPath = Application.persistentDataPath;
			string StrFileName = "option_info.txt";
			
			FileInfo file = new FileInfo( StrPath + "/" + StrFileName );
			StreamReader sr= null;
			if( file.Exists )
			{
				sr = file.OpenText();
			}
			
			if( sr != null )
			{
				string StrLine = string.Empty;
				do
				{
					StrLine = sr.ReadLine();
					if( StrLine != null )
					{
						if( StrLine.Contains( "bg_sound:" ) )
						{
							csOption.BG_SOUND = bool.Parse( StrLine.Replace( "bg_sound:", string.Empty ) );
						}
						else if( StrLine.Contains( "effect_sound:" ) )
						{
							csOption.EFFECT_SOUND = bool.Parse( StrLine.Replace( "effect_sound:", string.Empty ) );
						}
						else if( StrLine.Contains( "charm_movie:" ) )
						{
							csOption.EFFECT_CHARM_MOVIE = bool.Parse( StrLine.Replace( "charm_movie:", string.Empty ) );
						}
						else if( StrLine.Contains( "mybat:" ) )
						{
							// The card-open types and the dealer setting are stored as integers
							// and cast back to their enums as they are.
							csOption.SetCardOpenType_Me( (csFlagDef.en_OPT_CARD_OPEN)int.Parse( StrLine.Replace( "mybat:", string.Empty ) ) );
						}
						else if( StrLine.Contains( "otherbat:" ) )
						{
							csOption.SetCardOpenType_Other( (csFlagDef.en_OPT_CARD_OPEN)int.Parse( StrLine.Replace( "otherbat:", string.Empty ) ) );
						}
						else if( StrLine.Contains( "dealer_ment:" ) )
						{
							csOption.DEALER_MENT = (csFlagDef.en_OPT_DEALER_MENT)int.Parse( StrLine.Replace( "dealer_ment:", string.Empty ) );
						}
					}
				} while( StrLine != null );
				
				sr.Close();
				sr = null;
			}
		}

		//옵션저장
		public static void SaveConfigInfo()
		{
			// Writes the lines that LoadOptionInfo reads. Booleans are concatenated as 'True' or
			// 'False', which bool.Parse accepts.
			string StrPath = Application.persistentDataPath;
			string StrFileName = "option_info.txt";
			
			FileInfo file = new FileInfo( StrPath + "/" + StrFileName );
			StreamWriter sw= null;
			if( !file.Exists )
			{
				sw = file.CreateText();
			}
			else
			{
				file.Delete();
				sw = file.CreateText();
			}
			
			sw.WriteLine( "bg_sound:"+ csOption.BG_SOUND );
			sw.WriteLine( "effect_sound:" + csOption.EFFECT_SOUND );
			sw.WriteLine( "charm_movie:" + csOption.EFFECT_CHARM_MOVIE );
			sw.WriteLine( "mybat:" + (int)csOption.CARD_OPEN_TYPE_ME );
			sw.WriteLine( "otherbat:" + (int)csOption.CARD_OPEN_TYPE_OTHER );
			sw.WriteLine( "dealer_ment:" + (int)(csOption.DEALER_MENT) );
			
			sw.Close();
			sw = null;	
		}

		//이벤트 페이지 저장
		public static void SaveEventPageInfo()
		{
			// With no pages the method returns early, so any existing file is left as it was.
			ArrayList ar = csEventPageMng.GetPageInfoAll();
			if( ar.Count == 0 ) return;

			string StrPath = Application.persistentDataPath;
			string StrFileName = "evpage_info.txt";
			
			FileInfo file = new FileInfo( StrPath + "/" + StrFileName );
			StreamWriter sw= null;
			if( !file.Exists )
			{
				sw = file.CreateText();
			}
			else
			{
				file.Delete();
				sw = file.CreateText();
			}
			
			for( int i=0; i<ar.Count; ++i )
			{
				csEventPageMng.st_Page page = (csEventPageMng.st_Page)ar[i];
				// Six comma-separated fields: id, URL, start, end and now as yyyy-MM-dd, then the
				// today-close flag. Times of day are dropped, which is enough for the date-only
				// comparison in Co_NoticeCheck.
				string StrLine = page.m_nID.ToString() + "," + page.m_StrURL + "," + page.m_dtTime_Start.ToString( "yyyy-MM-dd" ) + "," + page.m_dtTime_End.ToString( "yyyy-MM-dd" ) + "," + page.m_dtTime_Now.ToString( "yyyy-MM-dd" ) + "," + page.m_bTodayClose.ToString();
				sw.WriteLine( StrLine );
			}
			
			sw.Close();
			sw = null;
		}

		//	GCM 상태
		public static void LoadGCMInfo()
		{
			// Reads 'state:' lines into the static flag. Without the file the flag keeps its
			// current value, false at startup, so Co_GCMInfo registers any non-empty ID.
			string StrPath = Application.persistentDataPath;
			string StrFileName = "gcm_info.txt";
			
			FileInfo file = new FileInfo( StrPath + "/" + StrFileName );
			StreamReader sr= null;
			if( file.Exists )
			{
				sr = file.OpenText();
			}
			
			if( sr != null )
			{
				string StrLine = string.Empty;
				do
				{
					StrLine = sr.ReadLine();
					if( StrLine != null )
					{
						if( StrLine.Contains( "state:" ) )
						{
							m_bGCMSaveState = bool.Parse( StrLine.Replace( "state:", string.Empty ) );
						}
					}
				} while( StrLine != null );

				sr.Close();	
				sr = null;
			}
		}

		//	gcm 상태
		public static void SaveGCMInfo()
		{
			string StrPath = Application.persistentDataPath;
			string StrFileName = "gcm_info.txt";
			
			FileInfo file = new FileInfo( StrPath + "/" + StrFileName );
			StreamWriter sw= null;
			if( !file.Exists )
			{
				sw = file.CreateText();
			}
			else
			{
				file.Delete();
				sw = file.CreateText();
			}
			
			sw.WriteLine( "state:"+ m_bGCMSaveState.ToString() );
			
			sw.Close();
			sw = null;	
		}

		//이벤트 페이지 로드
		public static ArrayList LoadEventPageInfo()
		{
			string StrPath = Application.persistentDataPath;
			string StrFileName = "evpage_info.txt";
			
			FileInfo file = new FileInfo( StrPath + "/" + StrFileName );
			StreamReader sr= null;
			if( file.Exists )
			{
				sr = file.OpenText();
			}
			
			ArrayList ar = new ArrayList();
			if( sr != null )
			{
				string StrLine = string.Empty;
				do
				{
					StrLine = sr.ReadLine();
					if( StrLine != null )
					{
						// Only lines with exactly six fields are loaded, so a URL containing a
						// comma produces extra fields and its line is skipped. The three dates are
						// parsed with Convert.ToDateTime.
						string[] items = StrLine.Split( ',' );
						if( items.Length == 6 )
						{
							int nID					= int.Parse( items[0] );
							string StrURL			= items[1];
							System.DateTime dt_Start= System.Convert.ToDateTime( items[2] );
							System.DateTime dt_End	= System.Convert.ToDateTime( items[3] );
							System.DateTime dt_Now	= System.Convert.ToDateTime( items[4] );
							bool bTodayClose		= bool.Parse( items[5] );

							ar.Add( new csEventPageMng.st_Page( nID, StrURL, dt_Start, dt_End, dt_Now, bTodayClose ) );
						}
					}
				} while( StrLine != null );
				
				sr.Close();
				sr = null;
			}
			
			return ar;
		}

	#endregion

	#region [ Patch Routine ]

		/// <summary>
		/// Stages: read the installed bundle version, ask the server for its edge version, download
		/// the update XML bundle, and compare major and minor parts. It then queues code bundles
		/// whose local version is older and starts Patch_Processing, or goes straight to the login
		/// scene when none are queued.
		/// </summary>
		private IEnumerator Update_Patch_Check( string Url )
		{
			//SERVICE VERSION
			m_StrTotalState = csLanguageMng.GetText( "T_1200" );
			
			//버전 정보 얻어옴.
			csDeviceInfo device = GameObject.Find( "DeviceInfo").GetComponent<csDeviceInfo>();
			device.GetBundleVersion();
			while( !device.IS_RCV ) yield return null;
			// The device's bundle version becomes the local total version here, overwriting
			// whatever LoadVersionInfo set.
			csUpdateInfo.VALUE_TOTAL_VERSION = device.RCV_VAL;

			Debug.Log( "DEVICE TOTAL VERSION = " + device.RCV_VAL );

			//버전 체크 
			string StrTotalVersion = string.Empty;
			// Up to three version requests. After the loop, the RECV_CODE of the last attempt
			// decides between parsing the reply and showing the error popup.
			for( int i=0; i<3; ++i )
			{
				csLoginManager.ReqServ_CheckVersion( ( csOption.LANGUAGE == csFlagDef.en_LANG_KIND.KOR ) ? "kor" : "eng" );
				while( !csWWWiki.RECV ) yield return null;
				
				if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
				{
					break;
				}
			}
			
			if( csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK )
			{
				// The reply is '|'-separated key=value pairs. The first key containing
				// 'edgeversion' supplies StrTotalVersion, in lower case.
				string[] rets = csWWWiki.RECV_VAL.Split( '|' );
				for( int i=0; i<rets.Length; ++i )
				{
					string[] val = rets[i].Split( '=' );
					if( ( val.Length == 2 ) && ( val[0].ToLower().Contains( "edgeversion" ) ) )
					{
						StrTotalVersion = val[1].ToLower();
						break;
					}
				}
			}
			else
			{
				csPopupMng_Patch comp = FindObjectOfType<csPopupMng_Patch>();
				comp.ShowPopup( csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR, null );
				while( csPopupMng_Patch.POPUP_KIND == csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR )
				{
					yield return null;
				}
			}

			// If the server version is still empty, the network-error popup is shown and the
			// coroutine waits for it to close. The flow then carries on to the XML download.
			if( StrTotalVersion.Length == 0 )
			{
				csPopupMng_Patch comp = FindObjectOfType<csPopupMng_Patch>();
				comp.ShowPopup( csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR, null );
				while( csPopupMng_Patch.POPUP_KIND == csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR )
				{
					yield return null;
				}
			}
			
			//전체 XML 얻어옴
			using( www = new WWW( Url ) )
			{
				// Yielding the WWW suspends the coroutine until the download finishes. The payload
				// is an AssetBundle whose 'update_version' TextAsset holds the XML.
				yield return www;

				if( www.error != null )
				{
					csPopupMng_Patch comp = FindObjectOfType<csPopupMng_Patch>();
					comp.ShowPopup( csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR, null );
					while( csPopupMng_Patch.POPUP_KIND == csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR )
					{
						yield return null;
					}
				}
				else
				{
					AssetBundle bundle	= www.assetBundle;
					TextAsset xml		= bundle.Load( "update_version", typeof( TextAsset ) ) as TextAsset;
					if( xml != null )
					{
						// The '-ROOT_URL-' placeholder in the XML is replaced with
						// csFlagDef.ROOT_URL before parsing.
						string StrXMLText = xml.text.Replace( "-ROOT_URL-", csFlagDef.ROOT_URL );

						XmlDocument xmlDoc = new XmlDocument();
						// A null XmlResolver stops XmlDocument from fetching external DTDs or
						// entities while loading.
						xmlDoc.XmlResolver = null;
						xmlDoc.LoadXml( StrXMLText.Trim() );
						
						if( StrTotalVersion != null )
						{
							//TOTAL_VERSION 업데이트
							string[] arr_ver = StrTotalVersion.Split( '.' );
							string[] arr_local_ver = csUpdateInfo.VALUE_TOTAL_VERSION.Split( '.' );

							// nTotalVer is the local version and nTotalFileVer is the server's. A
							// store update is required only when the major or minor part differs
							// and local <= server. Example: local 1.2.5 with server 1.3.0 needs an
							// update, while local 1.2.5 with server 1.2.9 continues and adopts
							// 1.2.9. Strings with fewer than two parts make the indexing or
							// System.Version throw.
							System.Version nTotalVer		= new System.Version( csUpdateInfo.VALUE_TOTAL_VERSION );
							System.Version nTotalFileVer	= new System.Version( StrTotalVersion );

							//클라이언트총버전과 서버총버전이 변동이 있는 경우에는 Gcenter로 이동.
							if( ( arr_ver[0] != arr_local_ver[0] ) || ( arr_ver[1] != arr_local_ver[1] ) )
							{
								if( nTotalVer <= nTotalFileVer )
								{
									//Update Game !!
									m_bNeedUpdate = true;
									// goto END skips all bundle work and reaches the REQ_UPDATE
									// popup below. The WWW is still disposed when the jump leaves
									// the using block.
									goto END;
								}
							}

							csUpdateInfo.VALUE_TOTAL_VERSION = StrTotalVersion;

							ArrayList ArrUpdateGroup = new ArrayList();

							// Collects every update/file node. The code entries inside each are
							// processed below.
							XmlNodeList nodes = xmlDoc.SelectNodes( "update/file" );
							foreach( XmlNode node in nodes )
							{
								string name = node.Attributes[ "name" ].InnerText.ToLower();
								ArrUpdateGroup.Add( node );
							}

							string device_name = string.Empty;
							// Download URLs are always taken from the 'android' child of each url
							// node.
							device_name = "android";

							//패치 리스트 구하기
							m_UpdatePatchList = new ArrayList();

							ArrayList ArrUpdateCode = new ArrayList();
							foreach( XmlNode node in ArrUpdateGroup )
							{
								nodes = node.SelectNodes( "code" );
								foreach( XmlNode node_code in nodes )
								{
									// Each code entry needs a ver node and ingame, store and
									// mainmenu nodes, each with an ext name and an android url. A
									// missing node makes the chained calls throw.
									XmlNode code_ver= node_code.SelectSingleNode( "ver" );
									string name		= node_code.Attributes[ "name" ].InnerText.ToLower();
									int version		= int.Parse( code_ver.InnerText );

									XmlNode node_ingame		= node_code.SelectSingleNode( "ingame" );
									XmlNode node_ext_ingame	= node_ingame.SelectSingleNode( "ext" );
									string ext_ingame		= node_ext_ingame.Attributes[ "name" ].InnerText.ToLower();
									XmlNode node_url_ingame = node_ingame.SelectSingleNode( "url" );
									string url_ingame		= node_url_ingame.SelectSingleNode( device_name ).InnerText.TrimStart().TrimEnd();
									
									XmlNode node_store		= node_code.SelectSingleNode( "store" );
									XmlNode node_ext_store	= node_store.SelectSingleNode( "ext" );
									string ext_store		= node_ext_store.Attributes[ "name" ].InnerText.ToLower();
									XmlNode node_url_store	= node_store.SelectSingleNode( "url" );
									string url_store		= node_url_store.SelectSingleNode( device_name ).InnerText.TrimStart().TrimEnd();

									XmlNode node_mainmenu		= node_code.SelectSingleNode( "mainmenu" );
									XmlNode node_ext_mainmenu	= node_mainmenu.SelectSingleNode( "ext" );
									string ext_mainmenu			= node_ext_mainmenu.Attributes[ "name" ].InnerText.ToLower();
									XmlNode node_url_mainmenu	= node_mainmenu.SelectSingleNode( "url" );
									string url_mainmenu			= node_url_mainmenu.SelectSingleNode( device_name ).InnerText.TrimStart().TrimEnd();

									//현재 Hashtable에 저장된 코드버전이 존재한다면 버전 비교.
									//그렇지 않으면 업데이트 목록에 삽입.
									object obj_ver = m_HtLocalCodeVers[ name ];
									// A code needs a download when no local version is stored
									// under its name or the stored number is lower. Example: a
									// local '3' with XML ver 4 is queued; a local '4' is not.
									bool bUpdate = false;
									if( obj_ver == null ) bUpdate = true;
									else
									{
										if( int.Parse( (string)obj_ver ) < version ) bUpdate = true;
									}

									st_PatchInfo info = new st_PatchInfo();
									info.m_nVer				= version;
									info.m_StrName			= name;
									info.m_StrURL_InGame	= url_ingame;
									info.m_StrURL_Store		= url_store;
									info.m_StrURL_MainMenu	= url_mainmenu;
									info.m_StrExt_InGame	= ext_ingame;
									info.m_StrExt_Store		= ext_store;
									info.m_StrExt_MainMenu	= ext_mainmenu;
									
									// Every code's info is registered with csUpdateInfo, whether
									// it is queued or not.
									csUpdateInfo.SetAssetBundle_Info( info );
									
									if( bUpdate )
									{
										// Each non-empty URL adds one file to the total. Example:
										// two queued codes, one with all three URLs and one with
										// only ingame, give 4.
										if( url_ingame.Length > 0 )		m_nTotalPatchCnt++;
										if( url_store.Length > 0 )		m_nTotalPatchCnt++;
										if( url_mainmenu.Length > 0 )	m_nTotalPatchCnt++;

										m_UpdatePatchList.Add( info );
									}
								}
							}

							System.GC.Collect();

							//패치 처리 Start
							if( m_UpdatePatchList.Count > 0 )
							{
								// Patch_Processing takes over from the first item, index 0, and
								// walks the rest of the list itself.
								st_PatchInfo list_item = (st_PatchInfo)m_UpdatePatchList[ m_nNowListIDX ];
								StartCoroutine( Patch_Processing( list_item ) );

								m_StrTotalState	 = csLanguageMng.GetText( "T_1201" );
								m_fTotalProgress = (float)m_nNowListIDX / (float)m_UpdatePatchList.Count;
								// The part state is composed before m_fPartProgress is reset, so
								// it shows the field's prior value, which is 0 on a first pass.
								m_StrPartState	 = Mathf.RoundToInt( (float)System.Math.Round( (double)m_fPartProgress, 2 ) * 100 ).ToString() + "%(" + m_nNowPatchCnt.ToString() + "/" + m_nTotalPatchCnt.ToString() + ")";
								m_fPartProgress	 = 0;
							}
							else
							{
								m_StrTotalState	 = csLanguageMng.GetText( "T_1202" );	//"No Updated"
								m_fTotalProgress = 1.0f;
								m_StrPartState	 = string.Empty;
								m_fPartProgress  = 1.0f;
								
								//씬 이동
								SceneChange_Login();
							}
						}
					}
				}
			}

			END: ;

			// Reached either by the goto or by normal fall-through. Only the required-update case
			// clears the progress and opens REQ_UPDATE, and nothing here changes the scene.
			if( m_bNeedUpdate )
			{
				//업데이트 > 팝업.
				m_StrTotalState	 = string.Empty;
				m_fTotalProgress = 0.0f;
				m_StrPartState	 = string.Empty;
				m_fPartProgress	 = 0.0f;

				csPopupMng_Patch comp = FindObjectOfType<csPopupMng_Patch>();
				comp.ShowPopup( csFlagDef.en_PATCH_POPUP_KIND.REQ_UPDATE, null );
			}
		}

		/// <summary>
		/// Downloads the three bundles of one queued item in order (ingame, store, mainmenu),
		/// skipping empty URLs. It then advances m_nNowListIDX to the next item within the same
		/// loop until the list is done.
		/// </summary>
		private IEnumerator Patch_Processing( st_PatchInfo info )
		{
			while( true )
			{
				//Ingame
				string Url = info.m_StrURL_InGame;
				if( Url.Length > 0 )
				{
					using( www = new WWW( Url ) )
					{
						// Polls each frame so the part progress tracks the download. Example:
						// progress 0.456 with 1 of 4 files saved rounds to 0.46 and shows
						// '46%(1/4)'.
						while( !www.isDone )
						{
							m_fPartProgress = www.progress;
							m_StrPartState	= Mathf.RoundToInt( (float)System.Math.Round( (double)m_fPartProgress, 2 ) * 100 ).ToString() + "%(" + m_nNowPatchCnt.ToString() + "/" + m_nTotalPatchCnt.ToString() + ")";
							yield return null;
						}

						yield return www;

						// On error the popup is shown and the coroutine waits for it to close. It
						// then moves on without saving or counting this file.
						if( www.error != null )
						{
							csPopupMng_Patch comp = FindObjectOfType<csPopupMng_Patch>();
							comp.ShowPopup( csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR, null );
							Debug.Log ( Url );
							while( csPopupMng_Patch.POPUP_KIND == csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR )
							{
								yield return null;
							}
						}
						else
						{
							// Saved as '<prefix>_<name><ext>' in persistentDataPath. The raw
							// downloaded bytes are written, not an unpacked bundle.
							SaveAssetBundle( www.bytes, "ingame_" + info.m_StrName + info.m_StrExt_InGame );

							System.GC.Collect();
							// A bundle loaded from this download is unloaded together with its
							// objects, because only the saved bytes are needed.
							if( www.assetBundle != null ) www.assetBundle.Unload( true );
							www.Dispose();
							www = null;

							m_nNowPatchCnt++;
						}
					}
				}
				
				//Store
				Url = info.m_StrURL_Store;
				if( Url.Length > 0 )
				{
					using( www = new WWW( Url ) )
					{
						while( !www.isDone )
						{
							m_fPartProgress = www.progress;
							m_StrPartState	= Mathf.RoundToInt( (float)System.Math.Round( (double)m_fPartProgress, 2 ) * 100 ).ToString() + "%(" + m_nNowPatchCnt.ToString() + "/" + m_nTotalPatchCnt.ToString() + ")";
							yield return null;
						}
						
						yield return www;
						
						if( www.error != null )
						{
							csPopupMng_Patch comp = FindObjectOfType<csPopupMng_Patch>();
							comp.ShowPopup( csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR, null );
							Debug.Log ( Url );
							while( csPopupMng_Patch.POPUP_KIND == csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR )
							{
								yield return null;
							}
						}
						else
						{
							SaveAssetBundle( www.bytes, "store_" + info.m_StrName + info.m_StrExt_Store );

							System.GC.Collect();
							if( www.assetBundle != null ) www.assetBundle.Unload( true );
							www.Dispose();
							www = null;

							m_nNowPatchCnt++;
						}
					}
				}
				
				//MainMenu
				Url = info.m_StrURL_MainMenu;
				if( Url.Length > 0 )
				{
					using( www = new WWW( Url ) )
					{
						while( !www.isDone )
						{
							m_fPartProgress = www.progress;
							m_StrPartState	= Mathf.RoundToInt( (float)System.Math.Round( (double)m_fPartProgress, 2 ) * 100 ).ToString() + "%(" + m_nNowPatchCnt.ToString() + "/" + m_nTotalPatchCnt.ToString() + ")";
							yield return null;
						}
						yield return www;
						if( www.error != null )
						{
							csPopupMng_Patch comp = FindObjectOfType<csPopupMng_Patch>();
							comp.ShowPopup( csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR, null );
							Debug.Log ( Url );
							while( csPopupMng_Patch.POPUP_KIND == csFlagDef.en_PATCH_POPUP_KIND.NET_ERROR )
							{
								yield return null;
							}
						}
						else
						{
							SaveAssetBundle( www.bytes, "mainmenu_" + info.m_StrName + info.m_StrExt_MainMenu );

							System.GC.Collect();
							if( www.assetBundle != null ) www.assetBundle.Unload( true );
							www.Dispose();
							www = null;

							m_nNowPatchCnt++;
						}
					}
				}
				
				//실제 필드에 DATA 저장.
				csUpdateInfo.ReplaceAssetBundle_Info( info );
				
				// m_nNowListIDX + 1 equals the count on the last item. The finish state is then
				// set, the login scene change starts, and the loop ends.
				if( m_UpdatePatchList.Count <= m_nNowListIDX + 1 )
				{
					m_StrTotalState	 = csLanguageMng.GetText( "T_1204" );	//finish.
					m_fTotalProgress = 1.0f;
					m_StrPartState	 = string.Empty;
					m_fPartProgress  = 1.0f;
					
					//Scene Change
					SceneChange_Login();

					break;
				}
				else
				{
					// The pre-increment moves the shared index before reading, so the next pass of
					// the loop downloads the following item.
					info = (st_PatchInfo)m_UpdatePatchList[ ++m_nNowListIDX ];
				}

				// One-based number of the next file. Example: after 2 of 4 files are saved, the
				// part state ends with '(3/4)'.
				int nNowCnt = m_nNowPatchCnt + 1;
				
				// T_1201 is used as a format string that takes 'item/total'. Example: with three
				// items and the index now 1, it gets '2/3', and total progress becomes 1/3, about
				// 0.33.
				m_StrTotalState	 = string.Format( csLanguageMng.GetText( "T_1201" ), ( m_nNowListIDX + 1 ).ToString() + "/" + m_UpdatePatchList.Count.ToString() );
				m_fTotalProgress = (float)m_nNowListIDX / (float)m_UpdatePatchList.Count;
				m_StrPartState	 = Mathf.RoundToInt( (float)System.Math.Round( (double)m_fPartProgress, 2 ) * 100 ).ToString() + "%(" + nNowCnt.ToString() + "/" + m_nTotalPatchCnt.ToString() + ")";

				yield return null;

			}//while	
		}

		#endregion 

	#region - Common Func -

		//AssetBundle 파일 저장
		public static void SaveAssetBundle( byte[] byteData, string fileName )
		{
			string StrPath = string.Empty;
			
			//OS별로 저장경로가 다름.	//for android
			StrPath = Application.persistentDataPath;

			// Resolves the target path and rejects any name that lands outside persistentDataPath.
			// Example: '../x.dat' resolves above the base and throws ArgumentException, while
			// 'ingame_a.unity3d' passes.
			string StrFullPath = Path.GetFullPath( StrPath + "/" + fileName );
			// The base always ends with a separator, so a sibling folder whose name merely starts
			// with the same text does not match the prefix test.
			string StrBasePath = Path.GetFullPath( StrPath.Length > 0 ? StrPath : "/" ).TrimEnd( Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar ) + Path.DirectorySeparatorChar;
			if( !StrFullPath.StartsWith( StrBasePath, StringComparison.Ordinal ) )
			{
				throw new ArgumentException( "Invalid file name: " + fileName, "fileName" );
			}

			// FileMode.Create truncates any existing file, so a re-download fully replaces the old
			// bundle.
			using( FileStream fStream = new FileStream( StrFullPath, FileMode.Create ) )
			{
				fStream.Seek( 0, SeekOrigin.Begin );
				fStream.Write( byteData, 0, byteData.Length );
			}
		}

	#endregion

}
