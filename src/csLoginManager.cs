/*
 * Runs the login flow of a Unity scene and holds the static request helpers that send form posts
 * to the game server through csWWWiki. Start launches Co_LoginStep. It gathers candidate account
 * addresses from a saved file and from the device, lets the player pick one in a popup and asks
 * the server whether that account exists. A new account then goes through the terms and nickname
 * popups, while an existing one goes straight on. Both paths repeat a two-stage login check until
 * it succeeds, report referral and reservation rewards, register the ID with analytics and ad
 * plugins, load member, dealer and link-app data, and load the lobby scene. Requests share
 * csWWWiki's static reply fields, and coroutines hand control back through boolean flags and
 * csPopupMng_Login.POPUP_KIND, which waiting code polls once per frame.
 */
using System.Collections;

public class csLoginManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Progress marker that Co_LoginStep polls to learn when Co_DeviceInfo has finished. It is set
    /// to START before that coroutine is launched and set to END as the coroutine's last step.
    /// </summary>
    private csLoginManager.LOGIN_STEP	m_enLoginStep;
    /// <summary>
    /// Account chosen before a restart of the login sequence. When it is non-empty, Co_LoginStep
    /// uses it instead of the ID saved on disk. Co_LoginCheck fills it just before restarting the
    /// sequence after a refused login.
    /// </summary>
    private string						m_StrLoginID_NowSel = string.Empty;
    
	/// <summary>
	/// Static, so this value and the other static fields below survive scene loads and are shared
	/// by every instance of the component.
	/// </summary>
	private static csFlagDef.enLOGIN_TYPE	m_enLoginType = csFlagDef.enLOGIN_TYPE.NORMAL;

	/// <summary>
	/// Account address that the existence and login checks are sent for. Co_LoginStep sets it to
	/// the first candidate before the selection popup opens, and LOGIN_ID lets other code read or
	/// replace it.
	/// </summary>
	private static string					m_StrLoginID = string.Empty;
    private static string					m_StrLoginNick = string.Empty;

	/// <summary>
	/// Candidate account addresses. Co_LoginStep clears the list on each run and puts the saved or
	/// preselected ID first, then Co_DeviceInfo appends the device's addresses in lower case, so
	/// index 0 is the default choice.
	/// </summary>
	private static System.Collections.ArrayList m_ArrGoogleID = new System.Collections.ArrayList();
    /// <summary>
    /// Filled by Co_DeviceInfo and passed to MYINFO.SetInfo after a successful login.
    /// </summary>
    private static string						m_StrPhoneNum = string.Empty;
    /// <summary>
    /// Device identifier sent with the existence and login checks. Co_DeviceInfo sets it, and the
    /// reward coroutines fetch it again only if it is still empty.
    /// </summary>
    private static string						m_StrDeviceID = string.Empty;
    /// <summary>
    /// Referrer string from the device. Empty means not fetched yet, so Co_SendLogReward and the
    /// new-account path ask csDeviceInfo for it; a non-empty value triggers the referral reward
    /// request.
    /// </summary>
    private static string						m_StrReferrerID = string.Empty;

    /// <summary>
    /// Set true by Co_SendFindReserve when it ends, whatever the server answered. Co_SendLogReward
    /// waits on it before it reads the reservation ID.
    /// </summary>
    private bool								m_bFindReserve = false;
    /// <summary>
    /// Set true at the end of Co_SendLogReward. Co_LoginStep waits on it before it moves on to
    /// analytics setup.
    /// </summary>
    private bool								m_bLogReward = false;
    /// <summary>
    /// This flag and the two below are set true by Co_LoginStep before it starts the matching
    /// coroutine. Each is cleared by that coroutine when it ends, on success or after the error
    /// popup closes, so the caller's wait loop finishes either way.
    /// </summary>
    private bool								m_bReq_MemberInfo = false;
    private bool								m_bReq_DealerList = false;
    private bool								m_bReq_LinkAppInfo = false;
    /// <summary>
    /// Result of the last Co_LoginCheck run: true only when the server reported a successful login.
    /// The caller repeats the check while it is false.
    /// </summary>
    private bool								m_bLogInState = false;
    /// <summary>
    /// Busy flag for Co_LoginCheck. The caller sets it true before starting the coroutine, which
    /// clears it as its final step.
    /// </summary>
    private bool								m_bLogInCheck = false;
    
    public static csFlagDef.enLOGIN_TYPE LOGIN_TYPE
    {
        get { return m_enLoginType; }
        set { m_enLoginType = value; }
    }
    public static string LOGIN_ID
    {
        get { return m_StrLoginID; }
        set { m_StrLoginID = value; }
    }
    public static string LOGIN_NICK
    {
        get { return m_StrLoginNick; }
        set { m_StrLoginNick = value; }
    }

    /// <summary>
    /// Handshake states for device-info collection; NONE is the value before the first run.
    /// </summary>
    public enum LOGIN_STEP
    {
        NONE,
        JAR_DEVICE_INFO_START,
        JAR_DEVICE_INFO_END,
    }

    /// <summary>
    /// Unity calls this once when the component starts, and it begins the login sequence right
    /// away.
    /// </summary>
    void Start()
    {
		StartCoroutine(Co_LoginStep());
    }

    /// <summary>
    /// Waits for a maintenance-window reply and shows it in the REPAIR_SERVER popup, then starts
    /// the login sequence again without waiting for the popup to close. If the request failed, it
    /// shows the network error popup instead.
    /// </summary>
    IEnumerator Co_ServRepairCheck()
    {
        ReqServ_RepairServer();
        // Polls once per frame until csWWWiki reports that a reply has arrived.
        while (!csWWWiki.RECV)
        {
            yield return null;
        }

        if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
        {
            // The reply is expected as two fields split by '|'. The maintenance text is set only
            // when exactly two come back, for example "A|B" gives "A ~ B". The loop writes the
            // same value once per field, so the field count does not change the result.
            var rets = csWWWiki.RECV_VAL.Split('|');
            for (int i = 0; i < rets.Length; ++i)
            {
                if (rets.Length == 2)
                {
                    csTextEx_RepairServer.REPAIR_TIME_ARG = rets[0] + " ~ " + rets[1];

                }
            }
           
            UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.REPAIR_SERVER);
            StartCoroutine(Co_LoginStep());
        }
        else 
        {
            UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR);
        }
        yield return null;
    }

    /// <summary>
    /// Main login sequence. It runs over many frames and blocks on popups, device queries and
    /// server replies by polling. It ends either at a popup (no account, network error) or by
    /// loading Scene_Lobby. Co_LoginCheck may stop it and start a fresh run.
    /// </summary>
    IEnumerator Co_LoginStep()
    {
		// Cleared on each run so that candidates from an earlier attempt or restart do not pile
		// up.
		m_ArrGoogleID.Clear();

		yield return null;

		// A preselected ID set by Co_LoginCheck before a restart takes priority. Otherwise the
		// last successful ID is read from login_id.txt, which yields an empty string when the file
		// is missing.
		if(m_StrLoginID_NowSel.Length == 0)
			m_StrLoginID_NowSel = LoadFile_ID();

		if(m_StrLoginID_NowSel.Length != 0)
		{
			// The stored ID is added before the device addresses are collected, so it lands at
			// index 0 and becomes the default selection below. It is stored in lower case.
			if(!m_ArrGoogleID.Contains(m_StrLoginID_NowSel))
				m_ArrGoogleID.Add(m_StrLoginID_NowSel.ToLower());
		}

		/* == [ 기기정보 가져오기 ] ======================== */
		m_enLoginStep = LOGIN_STEP.JAR_DEVICE_INFO_START;
		// The step is set to START before Co_DeviceInfo is launched. On a restart the field may
		// still hold END from the previous run, and the wait loop would otherwise pass at once.
		StartCoroutine(Co_DeviceInfo());
		while(m_enLoginStep != LOGIN_STEP.JAR_DEVICE_INFO_END)
			yield return null;
		/* ================================================= */

		/* == [ 로그인 아이디 선택 및 로그인 체크 ] ========= */
		if (m_ArrGoogleID.Count == 0)
		{
            // With no stored ID and no usable device address there is nothing to log in with, so
            // the sequence stops at this popup.
            UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NO_ID);
		}
		else
		{
			// Preselects the first candidate. The selection popup opened next is awaited until
			// POPUP_KIND returns to NONE before the ID is used.
			m_StrLoginID = m_ArrGoogleID[0].ToString();

            UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.GOOGLE_ID_SELECT);
            while (csPopupMng_Login.POPUP_KIND != csFlagDef.en_LOGIN_POPUP_KIND.NONE)
                yield return null;

            // RECV_CODE holds whatever the most recent csWWWiki request left behind. An S_FALSE
            // there is shown as a network error, and the flow continues once that popup kind
            // changes.
            if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_FALSE)
            {
                UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR);
                while (csPopupMng_Login.POPUP_KIND == csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR)
                    yield return null;
            }
            /* ----------------------------------------------------------------------------------------- */
            for (int i = 0; i < 3; ++i)
			{
                // Up to three attempts, stopping at the first S_OK. After the loop RECV_CODE
                // reflects the last attempt, and that decides between the branches below and the
                // network error at the end.
                ReqServ_ExistID(m_StrLoginID, m_StrDeviceID, string.Empty);
                while (!csWWWiki.RECV)
                {
                    yield return null;
                }

                if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
					break;
			}
            /* ----------------------------------------------------------------------------------------- */
            if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
			{
                // The reply is a '|' separated list of key=value pairs. The account exists when
                // some key contains "email_id" and its value contains "true", ignoring case, so
                // "email_id=True|x=1" sets bHave_ID. Pairs that do not split into exactly two
                // parts are skipped.
                string[] rets = csWWWiki.RECV_VAL.Split('|');
                bool bHave_ID = false;
                for (int i = 0; i < rets.Length; ++i)
                {
                    string[] val = rets[i].Split('=');
                    if (val.Length == 2 && val[0].ToLower().Contains("email_id") && val[1].ToLower().Contains("true"))
                    {
                        bHave_ID = true;
                        break;
                    }
                }


                // New account: referrer lookup, terms popup, nickname popup, then the same login,
                // reward and data loading steps as an existing account.
                if (!bHave_ID)	// ID가 없으면 팝업 뛰우기(약관->닉네임중복체크)
				{
                    // The referrer is fetched here, before the terms and nickname popups, only
                    // when no earlier step has stored it. The device reply is awaited on IS_RCV
                    // before it is copied.
                    if (REFERRER_ID.Length == 0)
                    {
                        csDeviceInfo device_info = UnityEngine.GameObject.Find("DeviceInfo").GetComponent<csDeviceInfo>();
                        device_info.GetReferrerId();
                        while (!device_info.IS_RCV)
                            yield return null;
                        m_StrReferrerID = device_info.RCV_VAL;
                    }

                    // Terms first, then nickname. Each popup is awaited until POPUP_KIND returns
                    // to NONE, so the second cannot open before the first closes.
                    UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.ACCESSTERMS);
                    while (csPopupMng_Login.POPUP_KIND != csFlagDef.en_LOGIN_POPUP_KIND.NONE)
                        yield return null;
                    UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NICKNAME);
                    while (csPopupMng_Login.POPUP_KIND != csFlagDef.en_LOGIN_POPUP_KIND.NONE)
                        yield return null;
                    // After the nickname popup, an S_FALSE left in csWWWiki is reported with a
                    // network error popup. The flow then goes on to the login check either way.
                    if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_FALSE)
                    {
                        UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR);
                        while (csPopupMng_Login.POPUP_KIND != csFlagDef.en_LOGIN_POPUP_KIND.NONE)
                            yield return null;
                    }
                    
                    // 다시 로그인체크를 한다
                    do
                    {
                        // Each pass resets the result, marks the check busy, starts Co_LoginCheck
                        // and waits for it to clear the flag. The loop repeats until the server
                        // confirms the login. m_bLogInCheck must be true before StartCoroutine,
                        // because the coroutine clears it only at its end and the wait would
                        // otherwise pass immediately.
                        m_bLogInState = false;
                        m_bLogInCheck = true;
                        StartCoroutine(Co_LoginCheck());
                        while (m_bLogInCheck)
                            yield return null;

                        yield return null;
                    }
                    while (!m_bLogInState);
                    /* -------------------------------------------------------------------------------------------------- */
                    m_bFindReserve = false;
                    // Both reward coroutines start together. Co_SendLogReward waits internally for
                    // m_bFindReserve, so the reservation lookup finishes before any reward report
                    // is sent, and the two waits below finish in that order.
                    m_bLogReward = false;
                    StartCoroutine(Co_SendFindReserve());
                    StartCoroutine(Co_SendLogReward());
                    while (!m_bFindReserve) yield return null;
                    while (!m_bLogReward) yield return null;
                    /* -------------------------------------------------------------------------------------------------- */

                    UnityEngine.Object.FindObjectOfType<csIGAWorkManager>().SetUserID(csMyInvenData.EncryptString_AES256(m_StrLoginID, csFlagDef.KEY_AES256, false));
                    // Registers the logged-in ID: the csIGAWorkManager and Tapjoy user IDs receive
                    // the AES-256 encrypted form produced by csMyInvenData, and GoogleAnalytics
                    // gets the plain ID. A Tapjoy placement is created right after.
                    GoogleAnalytics.instance.GetComponent<GoogleAnalytics>().SetUserID(m_StrLoginID);

                    csTapJoyManager.Instance.CreatePlacement("FreeCoinStation");
                    TapjoyUnity.Tapjoy.SetUserID(csMyInvenData.EncryptString_AES256(m_StrLoginID, csFlagDef.KEY_AES256, false));
                    /* -------------------------------------------------------------------------------------------------- */
                    Nas.Plugin.Instance.init(false, string.Empty);
                    // Unity Ads is initialized only on platforms that report support. The poll
                    // below still runs where it is unsupported and simply times out.
                    if (UnityEngine.Advertisements.Advertisement.isSupported)
                        UnityEngine.Advertisements.Advertisement.Initialize(csFlagDef.UNITYAD_ID,  false);

                    // Polls every half second for at most ten rounds, so it gives up after about
                    // five seconds (10 × 0.5 s). The login then carries on whether or not an ad is
                    // ready.
                    int nLoop = 0;
                    while (!(UnityEngine.Advertisements.Advertisement.isInitialized && UnityEngine.Advertisements.Advertisement.IsReady()))
                    {
                        yield return new UnityEngine.WaitForSeconds(0.5f);
                        ++nLoop;
                        if (nLoop == 10) break;
                    }

                    UnityEngine.Debug.Log("유니티 광고 초괴화 : (isInitialized:" + UnityEngine.Advertisements.Advertisement.isInitialized + "),IsReady:Advertisement.IsReady()");
                    /* -------------------------------------------------------------------------------------------------- */
                    // [메인앱 업데이트] 공지밀어넣기 기능 추가
                    if (csPatchManager.m_HtNotice.Contains(csPatchManager.NOTICE_KIND.INFO))
                    {
                        // When the patch manager holds an INFO notice, it is handed to
                        // csPopupNoticeInfo and shown. The wait ends as soon as the popup kind
                        // moves away from NOTICE_INFO.
                        csPopupNoticeInfo.NOTICE_INFO = (csPatchManager.st_Notice)csPatchManager.m_HtNotice[csPatchManager.NOTICE_KIND.INFO];
                        UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NOTICE_INFO);
                        while (csPopupMng_Login.POPUP_KIND == csFlagDef.en_LOGIN_POPUP_KIND.NOTICE_INFO)
                            yield return null;
                    }
                    /* -------------------------------------------------------------------------------------------------- */
                    m_bReq_MemberInfo = true;
					// Member info, dealer list and link-app data load one after another, each
					// awaited through its flag. They share csWWWiki's single reply state and rely
					// on the MYINFO.ID and USER_TOKEN that Co_LoginCheck stored.
					StartCoroutine(Co_MemberInfo());
					while(m_bReq_MemberInfo)
						yield return null;
					/* -------------------------------------------------------------------------------------------------- */
					m_bReq_DealerList = true;
					StartCoroutine(Co_DealerList());
					while(m_bReq_DealerList)
						yield return null;
					/* -------------------------------------------------------------------------------------------------- */
					m_bReq_LinkAppInfo = true;
					StartCoroutine(Co_LinkAppInfo());
					while(m_bReq_LinkAppInfo)
						yield return null;
                    /* -------------------------------------------------------------------------------------------------- */
                    // 메인앱 -> [업데이트]항목으로 변경
                    if (csEventPageMng.GetPageInfoAll().Count > 0)
                    {
                        // StartCoroutine runs Co_ShowNewsPopup up to its first yield, so the news
                        // popup is already open when the wait loop first reads POPUP_KIND. In this
                        // branch the popup appears when the event page manager holds any pages at
                        // all.
                        StartCoroutine(Co_ShowNewsPopup());
                        while (csPopupMng_Login.POPUP_KIND != csFlagDef.en_LOGIN_POPUP_KIND.NONE)
                            yield return null;
                    }

					// Mission definitions are built locally just before the lobby scene is loaded.
					NetworkData_Mission();

                    // 메인 씬으로 이동
					SceneChange("Scene_Lobby");
				}
				else			// 있으면 자연스럽게 로그인
				{
                    // Existing account: the same repeated login check as the new-account branch,
                    // without the referrer lookup or the terms and nickname popups.
                    do
                    {
                        m_bLogInState = false;
                        m_bLogInCheck = true;
                        StartCoroutine(Co_LoginCheck());
                        while (m_bLogInCheck)
                            yield return null;

                        yield return null;
                    }
                    while (!m_bLogInState);
                    /* -------------------------------------------------------------------------------------------------- */
                    m_bFindReserve = false;
                    m_bLogReward = false;
                    // Same reward sequence as the new-account branch: the reservation lookup
                    // completes before any reward report.
                    StartCoroutine(Co_SendFindReserve());
                    StartCoroutine(Co_SendLogReward());
                    while (!m_bFindReserve) yield return null;
                    while (!m_bLogReward) yield return null;
                    /* -------------------------------------------------------------------------------------------------- */
                    UnityEngine.Object.FindObjectOfType<csIGAWorkManager>().SetUserID(csMyInvenData.EncryptString_AES256(m_StrLoginID, csFlagDef.KEY_AES256, false));
                    // Same analytics and ad registration as the new-account branch, using the ID
                    // confirmed by the login check.
                    GoogleAnalytics.instance.GetComponent<GoogleAnalytics>().SetUserID(m_StrLoginID);

                    csTapJoyManager.Instance.CreatePlacement("FreeCoinStation");
                    TapjoyUnity.Tapjoy.SetUserID(csMyInvenData.EncryptString_AES256(m_StrLoginID, csFlagDef.KEY_AES256, false));
                    /* -------------------------------------------------------------------------------------------------- */
                    Nas.Plugin.Instance.init(false, string.Empty);
                    if (UnityEngine.Advertisements.Advertisement.isSupported)
                        UnityEngine.Advertisements.Advertisement.Initialize(csFlagDef.UNITYAD_ID, false);

                    int nLoop = 0;
                    while (!(UnityEngine.Advertisements.Advertisement.isInitialized && UnityEngine.Advertisements.Advertisement.IsReady()))
                    {
                        yield return new UnityEngine.WaitForSeconds(0.5f);
                        ++nLoop;
                        if (nLoop == 10) break;
                    }

                    UnityEngine.Debug.Log("유니티 광고 초괴화 : (isInitialized:" + UnityEngine.Advertisements.Advertisement.isInitialized + "),IsReady:Advertisement.IsReady()");
                    /* -------------------------------------------------------------------------------------------------- */
                    // [메인앱 업데이트] 공지밀어넣기 기능 추가
                    if (csPatchManager.m_HtNotice.Contains(csPatchManager.NOTICE_KIND.INFO))
                    {
                        // Same notice handling as the new-account branch: the popup is awaited
                        // only while it is still NOTICE_INFO.
                        csPopupNoticeInfo.NOTICE_INFO = (csPatchManager.st_Notice)csPatchManager.m_HtNotice[csPatchManager.NOTICE_KIND.INFO];
                        UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NOTICE_INFO);
                        while (csPopupMng_Login.POPUP_KIND == csFlagDef.en_LOGIN_POPUP_KIND.NOTICE_INFO)
                            yield return null;
                    }
                    /* -------------------------------------------------------------------------------------------------- */
                    m_bReq_MemberInfo = true;
					// Same sequential data loading as the new-account branch, in the same order.
					StartCoroutine(Co_MemberInfo());
					while(m_bReq_MemberInfo)
						yield return null;
					/* -------------------------------------------------------------------------------------------------- */
					m_bReq_DealerList = true;
					StartCoroutine(Co_DealerList());
					while(m_bReq_DealerList)
						yield return null;
					/* -------------------------------------------------------------------------------------------------- */
					m_bReq_LinkAppInfo = true;
					StartCoroutine(Co_LinkAppInfo());
					while(m_bReq_LinkAppInfo)
						yield return null;
                    /* -------------------------------------------------------------------------------------------------- */
                    // 메인앱 -> [업데이트]항목으로 변경
                    if (csEventPageMng.GetOpenPageCount() > 0)
                    {
                        // Unlike the new-account branch, the news popup here depends on
                        // GetOpenPageCount rather than on the total page count.
                        StartCoroutine(Co_ShowNewsPopup());
                        while (csPopupMng_Login.POPUP_KIND != csFlagDef.en_LOGIN_POPUP_KIND.NONE)
                            yield return null;
                    }

					// Builds the local mission definitions before the lobby scene is loaded.
					NetworkData_Mission();
					
					// 메인 씬으로 이동
					SceneChange("Scene_Lobby");
				}
			}
			else
			{
                // The existence check did not succeed within three attempts, so the sequence stops
                // at the network error popup.
                UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR);
                while (csPopupMng_Login.POPUP_KIND == csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR)
                    yield return null;
			}
		}
		/* ================================================= */
	}
	/// <summary>
	/// Asks the central server whether a reward reservation exists for this device and stores its
	/// ID in csFlagDef.m_StrReservationID. It signals completion through m_bFindReserve.
	/// </summary>
	IEnumerator Co_SendFindReserve()
	{
		yield return null;

		string StrErrCode = string.Empty;
		string StrErrMSG = string.Empty;
		// If the second hash key is still empty it is set to the current year as text.
		// Co_SendLogReward passes it to csDeviceInfo when it asks for verify codes.
		string StrState = string.Empty;
		/* ----------------------------------------------------------- */
		if(csFlagDef.m_StrMD5Key2.Length == 0)
			csFlagDef.m_StrMD5Key2 = System.DateTime.Now.Year.ToString();	// 랜덤공통코드2
		/* ----------------------------------------------------------- */
        csDeviceInfo device = UnityEngine.GameObject.Find("DeviceInfo").GetComponent<csDeviceInfo>();
		// The device ID is fetched only if Co_DeviceInfo has not already filled it.
		if(DEVICE_ID.Length == 0)
		{
            device.GetDeviceID();
            while (!device.IS_RCV)
                yield return null;
            DEVICE_ID = device.RCV_VAL;
            
		}
		/* ----------------------------------------------------------- */

		// 보상예약
		string StrArg = "json={\"appID\":\"" + csFlagDef.m_StrAppID
			+ "\",\"deviceID\":\"" + DEVICE_ID
			+ "\"}";

		StrState = StrArg;
		// The reservation ID is cleared before the request. A failed request, an empty reply or an
		// errCode other than "200" therefore leaves it empty, and Co_SendLogReward skips the
		// reservation report.
		csFlagDef.m_StrReservationID = string.Empty;
		ReqServ_FindReserve(StrArg);
		while (!csWWWiki.RECV)
		{
			yield return null;
		}

		if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			if(csWWWiki.RECV_VAL.Length > 0)
			{
				// The reply body is JSON. errCode and errMsg are read when present, and
				// reservationID is taken only when errCode is "200", for example
				// {"errCode":"200","reservationID":"R"} stores "R".
				LitJson.JsonData jData = LitJson.JsonMapper.ToObject(csWWWiki.RECV_VAL);

				var StrKey = "errCode";
				if(jData.Keys.Contains(StrKey))
					StrErrCode = jData[StrKey].ToString();

				StrKey = "errMsg";
				if(jData.Keys.Contains(StrKey))
					StrErrMSG = jData[StrKey].ToString();

				if(StrErrCode == "200")
				{
					StrKey = "reservationID";
					if(jData.Keys.Contains(StrKey))
						csFlagDef.m_StrReservationID = jData[StrKey].ToString();
				}
			}
		}

		StrState = "1.errCode=" + StrErrCode + ",errorMsg=" + StrErrMSG;
		// Set at the end whatever the outcome, so a failed lookup does not hold up
		// Co_SendLogReward.
		m_bFindReserve = true;
	}
	/// <summary>
	/// Sends up to two reward reports. A referral report goes out when a referrer string exists,
	/// and a reservation report when Co_SendFindReserve found a reservation ID. Each carries a
	/// verify code that csDeviceInfo derives from the app ID, login ID, device ID and the referrer
	/// or reservation ID.
	/// </summary>
	IEnumerator Co_SendLogReward()
	{
		m_bLogReward = false;

		// Waits for Co_SendFindReserve so the reservation ID is settled before it is read below.
		// It also keeps the two coroutines from using csWWWiki's shared reply fields at the same
		// time.
		while(!m_bFindReserve)
			yield return null;

		string StrErrCode = string.Empty;
		string StrErrMSG = string.Empty;
		string StrState = string.Empty;
		string StrVerifyCode = string.Empty;
		/* ----------------------------------------------------------- */
        csDeviceInfo device = UnityEngine.GameObject.Find("DeviceInfo").GetComponent<csDeviceInfo>();
        // The device ID and referrer are fetched only when still empty. Both use the same
        // csDeviceInfo, whose IS_RCV and RCV_VAL hold one reply at a time, so each query is
        // awaited before the next starts.
        if (DEVICE_ID.Length == 0)
		{
            device.GetDeviceID();
            while (!device.IS_RCV)
                yield return null;
            DEVICE_ID = device.RCV_VAL;
		}
        if (REFERRER_ID.Length == 0)
        {
            device.GetReferrerId();
            while (!device.IS_RCV)
                yield return null;
            REFERRER_ID = device.RCV_VAL;
        }
		/* ----------------------------------------------------------- */
		if(REFERRER_ID.Length > 0)
		{
            // The verify code is requested over appID + LOGIN_ID + DEVICE_ID + REFERRER_ID, joined
            // in that order, together with both stored hash keys.
            device.GetMD5String(csFlagDef.m_StrAppID, csFlagDef.m_StrMD5Key1, csFlagDef.m_StrMD5Key2, csFlagDef.m_StrAppID + LOGIN_ID + DEVICE_ID + REFERRER_ID);
			while(!device.IS_RCV)
				yield return null;
			StrVerifyCode = device.RCV_VAL;

			// 친구초대
            string StrKeep = string.Empty;

            // The arguments travel as one JSON object inside the json= query parameter. keep is
            // sent as an empty string.
            string StrArg = "json={\"appID\":\"" + csFlagDef.m_StrAppID
				+ "\",\"userID\":\"" + LOGIN_ID
				+ "\",\"deviceID\":\"" + DEVICE_ID
				+ "\",\"fromString\":\"" + REFERRER_ID
				+ "\",\"verifyCode\":\"" + StrVerifyCode
                + "\",\"keep\":\"" + StrKeep
				+ "\"}";

			StrState = StrArg;
			UnityEngine.Debug.Log(StrState);

			// Sent as a GET to the central server through ReqServ_LogReward and awaited on
			// csWWWiki.RECV.
			ReqServ_LogReward(StrArg);
			while (!csWWWiki.RECV)
			{
				yield return null;
			}

			if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
			{
				if(csWWWiki.RECV_VAL.Length > 0)
				{
					LitJson.JsonData jData = LitJson.JsonMapper.ToObject(csWWWiki.RECV_VAL);

					var StrKey = "errCode";
					if(jData.Keys.Contains(StrKey))
						StrErrCode = jData[StrKey].ToString();
					
					StrKey = "errMsg";
					if(jData.Keys.Contains(StrKey))
						StrErrMSG = jData[StrKey].ToString();

					// On errCode "200" the device is asked to remove its stored referrer, and the
					// reply is awaited before the reservation step.
					if(StrErrCode == "200")
					{
                        device.GetRemoveReferrerId();
                        while (!device.IS_RCV)
                            yield return null;
					}
				}

				StrState = "2.errCode=" + StrErrCode + ",errorMsg=" + StrErrMSG;
				UnityEngine.Debug.Log(StrState);
			}
		}
		/* ----------------------------------------------------------- */
		if(csFlagDef.m_StrReservationID.Length > 0)
		{
            // Same pattern for the reservation, with the reservation ID in place of the referrer
            // in both the verify code and the JSON body. The reply's errCode and errMsg are only
            // logged.
            device.GetMD5String(csFlagDef.m_StrAppID, csFlagDef.m_StrMD5Key1, csFlagDef.m_StrMD5Key2, csFlagDef.m_StrAppID + LOGIN_ID + DEVICE_ID + csFlagDef.m_StrReservationID);
			while(!device.IS_RCV)
				yield return null;
			StrVerifyCode = device.RCV_VAL;

			// 보상예약
			string StrKeep = string.Empty;

			string StrArg = "json={\"appID\":\"" + csFlagDef.m_StrAppID
				+ "\",\"userID\":\"" + LOGIN_ID
				+ "\",\"deviceID\":\"" + DEVICE_ID
				+ "\",\"reservationID\":\"" + csFlagDef.m_StrReservationID
				+ "\",\"verifyCode\":\"" + StrVerifyCode
				+ "\",\"keep\":\"" + StrKeep
				+ "\"}";
			
			StrState = StrArg;
			UnityEngine.Debug.Log(StrState);
			
			ReqServ_LogReward(StrArg);
			while (!csWWWiki.RECV)
			{
				yield return null;
			}

			if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
			{
				if(csWWWiki.RECV_VAL.Length > 0)
				{
					LitJson.JsonData jData = LitJson.JsonMapper.ToObject(csWWWiki.RECV_VAL);
					
					var StrKey = "errCode";
					if(jData.Keys.Contains(StrKey))
						StrErrCode = jData[StrKey].ToString();
					
					StrKey = "errMsg";
					if(jData.Keys.Contains(StrKey))
						StrErrMSG = jData[StrKey].ToString();
				}
				
				StrState = "3.errCode=" + StrErrCode + ",errorMsg=" + StrErrMSG;
				UnityEngine.Debug.Log(StrState);
			}
		}

		// Completion signal for Co_LoginStep, set whether or not any report was sent.
		m_bLogReward = true;
	}
    /// <summary>
    /// Opens the news popup and yields once. StartCoroutine runs it synchronously up to that yield,
    /// so the popup is already open when the caller's wait loop starts.
    /// </summary>
    IEnumerator Co_ShowNewsPopup()
    {
        UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NOTICE_NEWS);
        yield return null;
    }

    // ########################################################################################################
    private void Imsi_AddID_PC()
    {
        // Appends a fixed list of addresses to the candidate list, skipping any already present.
        // The entries are stored as written, not lower-cased, and keep the order below.
        string StrId = string.Empty;

        StrId = "122_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "123_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "3_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "4_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "5_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "6_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "7_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "12_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "13_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "14_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "15_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "16_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "17_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "18_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "19_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "20_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "21_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "22_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "23_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "24_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "25_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "26_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "27_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "28_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "29_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "30_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "31_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "32_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "33_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "34_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "35_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "36_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "37_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "38_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "39_tester@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "player.one@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "player.two@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);

        StrId = "dev.a@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "dev.b@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "player.one1@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
        StrId = "player.three@example.com";
        if (!m_ArrGoogleID.Contains(StrId))
            m_ArrGoogleID.Add(StrId);
    }

    /// <summary>
    /// Replaces csBtLinkApp's link list with entries parsed from "name,url|name,url". A segment
    /// that does not split into exactly two comma parts is dropped, so "A,u1|B|C,u,2" keeps only A.
    /// Empty input clears the list and adds nothing.
    /// </summary>
    public static void SetLinkAppInfo(string args)
    {
        // Cleared first so that a repeated load does not duplicate links.
        csBtLinkApp.m_ArrLinkInfo.Clear();

        var rets = args.Split('|');
        for (int i = 0; i < rets.Length; ++i)
        {
            var val = rets[i].Split(',');
            if (val.Length == 2)
            {
                csBtLinkApp._st_linkapp st_LinkApp;
                st_LinkApp = new csBtLinkApp._st_linkapp();
                st_LinkApp.StrName	= val[0];
                st_LinkApp.StrURL	= val[1];

                csBtLinkApp.m_ArrLinkInfo.Add(st_LinkApp);
            }
        }
    }
    /// <summary>
    /// Marks dealers as owned from "no,level|..." pairs. A level above zero is stored as level
    /// minus one: "3,2" purchases dealer 3 and records clear level 1, while "4,0" only purchases
    /// dealer 4. Segments without exactly two parts are skipped.
    /// </summary>
    public static void SetDealerList(string args)
    {
        var rets = args.Split('|');
        for (int i = 0; i < rets.Length; ++i)
        {
            var val = rets[i].Split(',');
            if (val.Length == 2)
            {
                // int.Parse throws on a non-numeric number or level, which ends this call part-way
                // through the list.
                int nDealerNo = int.Parse(val[0]);
                int nNowLv = int.Parse(val[1]);

                csMyInvenData.MYDEALER_INFO.PurchaseDealer(nDealerNo);
                if (nNowLv > 0)
                    csMyInvenData.MYDEALER_INFO.UpdateClearDealer(nDealerNo, nNowLv - 1);
            }
        }
    }
    /// <summary>
    /// Applies the member-info reply, a '|' list of key=value pairs, to csMyInvenData. Keys are
    /// matched by lower-case substring, so the order of the tests decides which field a key lands
    /// in. Afterwards it raises change events for game chips, rank chips, ruby and insurance,
    /// whether or not those keys were present.
    /// </summary>
    public static void SetMemberInfo(string args)
    {
        var rets = args.Split('|');
        for (int i = 0; i < rets.Length; ++i)
        {
            var val = rets[i].Split('=');
            if (val.Length == 2)
            {
                // Nickname and tutorial state are skipped here; Co_LoginCheck takes the nickname
                // from its own reply.
                if (val[0].ToLower().Contains("nick_name")) continue;
                if (val[0].ToLower().Contains("tutorial_state")) continue;

                #region # 루비획득
                // "total_ru_chip" must be tested before "ru_chip" because the shorter name is
                // contained in the longer one, and "up_cha_point" must come before "cha_point" for
                // the same reason. Chip amounts arrive scaled by 1000, so "game_chip=12345"
                // becomes 12.345.
                if (val[0].ToLower().Contains("total_ru_chip"))
                    csMyInvenData.RubyNowCnt = int.Parse(val[1]);
                else if (val[0].ToLower().Contains("ru_chip"))
                    csMyInvenData.RubyChargeCnt = int.Parse(val[1]);
                #endregion
                #region # 칩획득
                else if (val[0].ToLower().Contains("game_chip"))
                    csMyInvenData.GAMECHIP_CNT = decimal.Parse(val[1]) / 1000.0M;
                else if (val[0].ToLower().Contains("rank_chip"))
                    csMyInvenData.RANKCHIP_CNT = decimal.Parse(val[1]) / 1000.0M;
                else if (val[0].ToLower().Contains("ins_money"))
                    csMyInvenData.INSURANCE_CNT = decimal.Parse(val[1]) / 1000.0M;
                #endregion
                #region # 이벤트 포인트-삭제됨
                else if (val[0].ToLower().Contains("rool_point"))
                    continue;
                #endregion
                #region # VIP레벨
                else if (val[0].ToLower().Contains("vip_level"))
                    csMyInvenData.VIP_LV = int.Parse(val[1]);
                #endregion
                #region # 베팅게임 타임어택 승리수, 패배수-사용하지 않음
                else if (val[0].ToLower().Contains("ga_win") || val[0].ToLower().Contains("ga_lose"))
                    continue;
                #endregion
                #region # 행운버프
                else if (val[0].ToLower().Contains("cha_level"))
                    csMyInvenData.BUFF_CHARM = (csFlagDef.BUFF_CHARM)int.Parse(val[1]);
                else if (val[0].ToLower().Contains("up_cha_point"))
                    csMyInvenData.ADVCharmCardCnt = int.Parse(val[1]);
                else if (val[0].ToLower().Contains("cha_point"))
                    csMyInvenData.CharmCardCnt = int.Parse(val[1]);
                #endregion
                #region # 마지막딜러
                else if (val[0].ToLower().Contains("member_dealer"))
                    csMyInvenData.MYDEALER_INFO.SelectedDealer(int.Parse(val[1]));
                #endregion
                #region # 딜러키
                else if (val[0].ToLower().Contains("key_point"))
                    csMyInvenData.DEALERKEY_CNT = int.Parse(val[1]);
                #endregion
                #region # 리뷰편집
                else if (val[0].ToLower().Contains("review_state"))
                    csMyInvenData.REVIEW_EDIT = (int.Parse(val[1]) > 0) ? (true) : (false);
                #endregion
                // [메인앱 업데이트] 버프남은시간 항목 추가
                #region # 버프남은시간
                else if (val[0].ToLower().Contains("bufftime_start") )
                {
                    // A value containing "notting" means no buff time and leaves the stored value
                    // untouched. Any other value is parsed by Convert.ToDateTime, which follows
                    // the current culture's date format and throws on text it cannot read, and is
                    // stored as an OLE Automation date double.
                    if(!val[1].ToLower().Contains("notting"))
                    {
                        System.DateTime dt = System.Convert.ToDateTime(val[1].ToString());
                        csMyInvenData.BUFF_LIQUID_TIME_START = dt.ToOADate();
                    }
                }
                else if (val[0].ToLower().Contains("bufftime_end"))
                {
                    if(!val[1].ToLower().Contains("notting"))
                    {
                        System.DateTime dt = System.Convert.ToDateTime(val[1].ToString());
                        csMyInvenData.BUFF_LIQUID_TIME_END = dt.ToOADate();
                    }
                }
                #endregion
                #region # 현재시간
                else if (val[0].ToLower().Contains("now_time"))
                    continue;
                #endregion
                #region # 무료충전소
                else if (val[0].ToLower().Contains("freecharge"))
                {
                    // freecharge arrives as "used/max", so "3/10" sets FreeChargeCnt to 3 and
                    // FreeChargeMAX to 10. An empty value, or one without exactly one '/', leaves
                    // both unchanged.
                    if (val[1].Length > 0)
                    {
                        string[] a_rets = val[1].Split('/');
                        if (a_rets.Length == 2)
                        {
                            csMyInvenData.FreeChargeMAX = int.Parse(a_rets[1]);
                            csMyInvenData.FreeChargeCnt = int.Parse(a_rets[0]);
                        }
                    }
                }
                #endregion
                #region # 동영상 보기 //moviecount
                else if (val[0].ToLower().Contains("moviecount"))
                {
                    csMyInvenData.MovieNowCnt = int.Parse(val[1]);
                }
                #endregion
                #region # 동영상 지연시간 //moviedelayminutes
                else if (val[0].ToLower().Contains("moviedelayminutes"))
                {
                    // MovieDelayMinutes is kept as the raw string, unlike the numeric fields
                    // above.
                    csMyInvenData.MovieDelayMinutes = val[1];
                }
                #endregion
            }
        }

        #region # 개별칩변화이벤트
        // The events are raised after all fields are applied, so listeners see the final values.
        csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent(csFlagDef.en_EVENT_KIND.CHIP_G_CHANGE);
        /* ---------------------------------------------------------------------------------------------------- */
        csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent(csFlagDef.en_EVENT_KIND.CHIP_R_CHANGE);
        /* ---------------------------------------------------------------------------------------------------- */
        csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent(csFlagDef.en_EVENT_KIND.RUBY_CHANGE);
        /* ---------------------------------------------------------------------------------------------------- */
        csEventMng.GetInstance().GetComponent<csEventMng>().AddEvent(csFlagDef.en_EVENT_KIND.INSU_CHANGE);
        #endregion
    }

    /// <summary>
    /// Fetches member info with up to three attempts, using the ID and token stored by the login
    /// check. On success the reply is applied through SetMemberInfo; otherwise the network error
    /// popup is shown and awaited. The busy flag is cleared in both cases, so Co_LoginStep
    /// continues even without data.
    /// </summary>
    IEnumerator Co_MemberInfo()
    {
        bool bSuccess = false;
        for (int i = 0; i < 3; ++i)
        {
            ReqServ_MemberInfo(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);
            while (!csWWWiki.RECV)
                yield return null;

            if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
            {
                bSuccess = true;
                break;
            }
        }

        if (!bSuccess)
        {
            UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR);
            while (csPopupMng_Login.POPUP_KIND == csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR)
                yield return null;
        }
        else
        {
            SetMemberInfo(csWWWiki.RECV_VAL);
        }

        m_bReq_MemberInfo = false;
        yield return null;
    }
    /// <summary>
    /// Same pattern as Co_MemberInfo for the owned-dealer list, applied through SetDealerList.
    /// </summary>
    IEnumerator Co_DealerList()
    {
        bool bSuccess = false;
        for (int i = 0; i < 3; ++i)
        {
            ReqServ_DealerList(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);
            while (!csWWWiki.RECV)
                yield return null;

            if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
            {
                bSuccess = true;
                break;
            }
        }

        if (!bSuccess)
        {
            UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR);
            while (csPopupMng_Login.POPUP_KIND == csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR)
                yield return null;
        }
        else
        {
            SetDealerList(csWWWiki.RECV_VAL);
        }

        m_bReq_DealerList = false;
        yield return null;
    }
    /// <summary>
    /// Same pattern as Co_MemberInfo for link-app entries, applied through SetLinkAppInfo.
    /// </summary>
    IEnumerator Co_LinkAppInfo()
    {
        bool bSuccess = false;
        for (int i = 0; i < 3; ++i)
        {
            ReqServ_LinkAppInfo(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);
            while (!csWWWiki.RECV)
                yield return null;

            if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
            {
                bSuccess = true;
                break;
            }
        }

        if (!bSuccess)
        {
            UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR);
            while (csPopupMng_Login.POPUP_KIND == csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR)
                yield return null;
        }
        else
        {
            SetLinkAppInfo(csWWWiki.RECV_VAL);
        }

        m_bReq_LinkAppInfo = false;
        yield return null;
    }
    /// <summary>
    /// Two-stage login check: request A must succeed within three tries before request B is sent,
    /// again with up to three tries, and only B's reply is parsed. It sets m_bLogInState on success
    /// and clears m_bLogInCheck when done, so the caller can decide whether to run it again.
    /// </summary>
    IEnumerator Co_LoginCheck()
    {
        // The first statement yields, so StartCoroutine returns to the caller before any request
        // is made.
        yield return new UnityEngine.WaitForSeconds(0.2f);

        bool bSuccess = false;
        for (int i = 0; i < 3; ++i)
        {
            ReqServ_LoginCheckA(m_StrLoginID, m_StrDeviceID);
            while (!csWWWiki.RECV)
                yield return null;

            if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
            {
                bSuccess = true;
                break;
            }
        }

        if (!bSuccess)
        {
            UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR);
            while (csPopupMng_Login.POPUP_KIND != csFlagDef.en_LOGIN_POPUP_KIND.NONE)
                yield return null;
        }
        else
        {
            // The success flag is reused for request B's retry loop.
            bSuccess = false;
            for (int i = 0; i < 3; ++i)
            {
                ReqServ_LoginCheckB(m_StrLoginID, m_StrDeviceID);
                while (!csWWWiki.RECV)
                    yield return null;

                if (csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
                {
                    bSuccess = true;
                    break;
                }
            }

            if (!bSuccess)
            {
                UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.NET_ERROR);
                while (csPopupMng_Login.POPUP_KIND != csFlagDef.en_LOGIN_POPUP_KIND.NONE)
                    yield return null;
            }
            else
            {
                // B's reply is key=value pairs split by '|'. For example
                // "login=success|email_id=e|user_token=t|nick_name=n|pwd=p|inapp_sale=true" logs
                // in with every field set. Keys are tested in order by substring, so any key
                // containing "login" is read as the login flag and never reaches the later tests.
                string[] rets = csWWWiki.RECV_VAL.Split('|');
                bool bLoginState = false;
                string StrEmailID = string.Empty;
                string StrUserToken = string.Empty;
                string StrLoginPW = string.Empty;
                string StrNickName = string.Empty;
                bool bInAppPackage = false;
                for (int i = 0; i < rets.Length; ++i)
                {
                    string[] val = rets[i].Split('=');
                    if (val.Length == 2)
                    {
                        if (val[0].ToLower().Contains("login"))
                        {
                            if (val[1].ToLower().Contains("success"))
                                bLoginState = true;
                        }
                        else if (val[0].ToLower().Contains("email_id"))
                            StrEmailID = val[1].ToString();
                        else if (val[0].ToLower().Contains("user_token"))
                            StrUserToken = val[1].ToString();
                        else if (val[0].ToLower().Contains("nick_name"))
                            StrNickName = val[1].ToString();
                        else if (val[0].ToLower().Contains("pwd"))
                            StrLoginPW = val[1].ToString();
                        else if (val[0].ToLower().Contains("inapp_sale") && val[1].ToLower().Contains("true"))
                            bInAppPackage = true;
                    }
                }

                if (bLoginState)
                {
                    // The in-app package flag and account fields are stored only after a confirmed
                    // login.
                    csStoreTap.PACKAGE_STATE = bInAppPackage;
                    csMyInvenData.MYINFO.SetInfo(StrNickName, StrEmailID, StrLoginPW, m_StrDeviceID, m_StrPhoneNum, StrUserToken);
                    // Only a confirmed login rewrites login_id.txt, using the MYINFO.ID just set
                    // from the reply's email_id.
                    SaveFile_ID();
                    m_bLogInState = true;
                }
                else
                {
                    // A reply without login=success shows the OTHER_DEVICE popup. The whole
                    // sequence then restarts with this ID preselected, so Co_LoginStep skips the
                    // saved file and offers the same account first.
                    UnityEngine.Object.FindObjectOfType<csPopupMng_Login>().ShowPopup(csFlagDef.en_LOGIN_POPUP_KIND.OTHER_DEVICE);
                    while (csPopupMng_Login.POPUP_KIND != csFlagDef.en_LOGIN_POPUP_KIND.NONE)
                        yield return null;

                    m_StrLoginID_NowSel = m_StrLoginID;
                    // StopAllCoroutines halts every coroutine started on this component, including
                    // the Co_LoginStep that is waiting on m_bLogInCheck, before a new run is
                    // started.
                    StopAllCoroutines();
                    StartCoroutine(Co_LoginStep());
                }
            }
        }

        // Reached after success or after a network error popup. In the error case m_bLogInState is
        // still false, so the caller's do-while runs the check again.
        m_bLogInCheck = false;
        yield return null;
    }

    /// <summary>
    /// Returns the live candidate list, not a copy, so changes made through it affect the login
    /// sequence.
    /// </summary>
    public static System.Collections.ArrayList ARR_GOOGLE_ID
    {
        get { return m_ArrGoogleID; }
    }

    public static string PHONE_NUM
    {
        get { return m_StrPhoneNum; }
    }
	
    public static string DEVICE_ID
    {
        get { return m_StrDeviceID; }
        set { m_StrDeviceID = value; }
    }
	
    public static string REFERRER_ID
    {
        get{ return m_StrReferrerID; }
        set{ m_StrReferrerID = value; }
    }


	// ########################################################################################################
	public static void ReqServ_PRIDERIA(string StrURL)
	{
		// Plain GET to the given URL with IS_CRIPT turned off. The reply lands in csWWWiki's
		// shared fields like any other request.
		csWWWiki.RESET_ARGS();
        csWWWiki.IS_CRIPT = false;
        csWWWiki.GetInstance().GetComponent<csWWWiki>().GET(StrURL);
	}

	/********************************************************************************/
	public static void ReqServ_FindReserve(string StrArg)
	{
		// Central-server requests use GET with arguments already formed as a query string, unlike
		// the form posts further down. The URL is root + endpoint + extension + "?" + arguments.
		csWWWiki.RESET_ARGS();
		csWWWiki.IS_CRIPT = false;

        csWWWiki.GetInstance().GetComponent<csWWWiki>().GET(csFlagDef.CENTER_SERV_ROOT_URL + "findReserve"
			+ csFlagDef.CENTER_SERV_ROOT_URL_EXTENSION + "?" + StrArg);
	}
	public static void ReqServ_LogReward(string StrArgs)
	{
		csWWWiki.RESET_ARGS();
		csWWWiki.IS_CRIPT = false;
		
        csWWWiki.GetInstance().GetComponent<csWWWiki>().GET(csFlagDef.CENTER_SERV_ROOT_URL + "logReward"
			+ csFlagDef.CENTER_SERV_ROOT_URL_EXTENSION + "?" + StrArgs);
    }
	// ########################################################################################################

    // 안드로이드 GoogleID 기기정보 가져오기(PC는 안됨)
    IEnumerator Co_DeviceInfo()
    {
        // Needs a scene object named DeviceInfo that carries a csDeviceInfo component.
        // GameObject.Find returns null when there is none, and the GetComponent call then throws.
        csDeviceInfo device_info = UnityEngine.GameObject.Find("DeviceInfo").GetComponent<csDeviceInfo>();

        // The device's account addresses arrive as one '|' separated string.
        device_info.GetGoogleID();
        while (!device_info.IS_RCV)
            yield return null;
        string[] StrArr = device_info.RCV_VAL.Split('|');
        for (int i = 0; i < StrArr.Length; ++i)
        {
            if (StrArr[i].Contains("@"))
            {
                int nPos = StrArr[i].IndexOf("@");

                if (StrArr[i].Contains(".") && nPos < StrArr[i].LastIndexOf(".") && StrArr.Length > 0 && !m_ArrGoogleID.Contains(StrArr[i].ToLower()))
                    m_ArrGoogleID.Add(StrArr[i].ToLower());
            }
        }

        // Each csDeviceInfo query is started and awaited on IS_RCV before the next one, because
        // the component holds one reply in RCV_VAL at a time.
        device_info.GetDeviceID();
        while (!device_info.IS_RCV)
            yield return null;
        m_StrDeviceID = device_info.RCV_VAL;

        device_info.GetPhoneNo();
        while (!device_info.IS_RCV)
            yield return null;
        m_StrPhoneNum = device_info.RCV_VAL;

        // Tells Co_LoginStep that the device ID, phone number and address list are ready.
        m_enLoginStep = LOGIN_STEP.JAR_DEVICE_INFO_END;
        yield return null;
    }

    /// <summary>
    /// Reads the saved ID from the first line of login_id.txt under persistentDataPath. It returns
    /// an empty string when the file is missing or empty, or when its first line lacks "id:".
    /// Replace removes every "id:" occurrence, so "id:user@host" gives "user@host".
    /// </summary>
    public static string LoadFile_ID()
    {
		string StrID = string.Empty;
		
		string StrFile_PATH = UnityEngine.Application.persistentDataPath;
		string StrFile_NAME = "login_id.txt";
		
		System.IO.FileInfo objFI = new System.IO.FileInfo(StrFile_PATH + "/" + StrFile_NAME);
		System.IO.StreamReader objSR = null;
		if(objFI.Exists)
			objSR = objFI.OpenText();
		
		if(objSR != null)
		{
			string StrLine = string.Empty;
			StrLine = objSR.ReadLine();
			if(StrLine != null && StrLine.Contains("id:"))
				StrID = StrLine.Replace("id:", string.Empty);
			
			objSR.Close();
			objSR = null;
		}
		
		return StrID;
	}
	/// <summary>
	/// Overwrites login_id.txt with "id:" plus MYINFO.ID, the format LoadFile_ID expects. An
	/// existing file is deleted and recreated rather than appended to.
	/// </summary>
	public static void SaveFile_ID()
	{
		string StrFile_PATH = UnityEngine.Application.persistentDataPath;
		string StrFile_NAME = "login_id.txt";
		
		System.IO.FileInfo objFI = new System.IO.FileInfo(StrFile_PATH + "/" + StrFile_NAME);
		System.IO.StreamWriter objSW = null;
		if(!objFI.Exists)
		{
			objSW = objFI.CreateText();
		}
		else
		{
			objFI.Delete();
			objSW = objFI.CreateText();
		}
		objSW.WriteLine("id:" + csMyInvenData.MYINFO.ID);
		objSW.Close();
		objSW = null;
	}
	/// <summary>
	/// Same as the overload above, but it writes the given ID instead of MYINFO.ID.
	/// </summary>
	public static void SaveFile_ID(string StrID)
	{
		string StrFile_PATH = UnityEngine.Application.persistentDataPath;
		string StrFile_NAME = "login_id.txt";
		
		System.IO.FileInfo objFI = new System.IO.FileInfo(StrFile_PATH + "/" + StrFile_NAME);
		System.IO.StreamWriter objSW = null;
		if(!objFI.Exists)
		{
			objSW = objFI.CreateText();
		}
		else
		{
			objFI.Delete();
			objSW = objFI.CreateText();
		}
		objSW.WriteLine("id:" + StrID);
		objSW.Close();
		objSW = null;
	}
    // ==========================================================================================================
    public static void ReqServ_RepairServer()
    {
        csWWWiki.RESET_ARGS();
    }
    /// <summary>
    /// Each ReqServ_ helper from here on clears csWWWiki's arguments, builds a form dictionary and
    /// starts one POST to ROOT_URL plus an endpoint path. The reply is then polled from
    /// csWWWiki.RECV, RECV_CODE and RECV_VAL, so a caller waits for one reply before starting the
    /// next request.
    /// </summary>
    public static void ReqServ_CheckVersion(string StrLang)
    {
        csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
        dicParams.Add("lang", StrLang);

        csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "checkVersion.asp", dicParams);
    }
	/// <summary>
	/// Used by Co_LoginStep with up to three attempts; its reply carries the email_id=true flag
	/// that picks the new or existing account path.
	/// </summary>
	public static void ReqServ_ExistID(string StrID, string StrDeviceID, string StrPW)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
        dicParams.Add("Email_ID", StrID);
        dicParams.Add("Uni_ID", StrDeviceID);

        csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "member_ID_check.asp", dicParams);
	}
	public static void ReqServ_NickDuplication(string StrID, string StrDeviceID, string StrNick)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("N_Name", StrNick);
		dicParams.Add("Uni_ID", StrDeviceID);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "member_join_A.asp", dicParams);
	}
	public static void ReqServ_SignUp(string StrID, string StrDeviceID, string StrNick, string StrPhoneNum)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("N_Name", StrNick);
		dicParams.Add("Uni_ID", StrDeviceID);
		dicParams.Add("Phone_No", StrPhoneNum);

		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "member_join_B.asp", dicParams);
	}
	/// <summary>
	/// LoginCheckA and LoginCheckB send the same ID and device fields to two endpoints, and
	/// Co_LoginCheck calls them in that order.
	/// </summary>
	public static void ReqServ_LoginCheckA(string StrID, string StrDeviceID)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("Uni_ID", StrDeviceID);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Member_LogIn_Check_A.asp", dicParams);
	}
	public static void ReqServ_LoginCheckB(string StrID, string StrDeviceID)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("Uni_ID", StrDeviceID);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Member_LogIn_Check_B.asp", dicParams);
	}
	/// <summary>
	/// Logged-in requests identify the user by Email_ID plus the User_Token stored by the login
	/// check.
	/// </summary>
	public static void ReqServ_MemberInfo(string StrID, string StrToken)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Member_Info.asp", dicParams);
	}
	public static void ReqServ_DealerList(string StrID, string StrToken)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Member_Dealer_List.asp", dicParams);
	}
	public static void ReqServ_LinkAppInfo(string StrID, string StrToken)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "referrer/Ad_list.asp", dicParams);
	}
	public static void ReqServ_FriInviteURL(string StrID, string StrToken, string StrReType)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("re_type", StrReType);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "referrer/referrer.asp", dicParams);
	}
	public static void ReqServ_DealerUpdate(string StrID, string StrToken, string StrDealerCode, string StrDealerIDX)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Dealer_Code", StrDealerCode);
		dicParams.Add("Dealer_No", StrDealerIDX);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Member_Dealer_Update.asp", dicParams);
	}
	public static void ReqServ_DealerGalleryUpdate(string StrID, string StrToken, string StrDealerIDX, string StrDealerGal )
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Dealer_No", StrDealerIDX);
		dicParams.Add("Dealer_Gal", StrDealerGal);

		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Member_Dealer_Gal_Up.asp", dicParams);
	}
	public static void ReqServ_PostInsert(string StrID, string StrToken, int nPostType1, int nPostType2, int nAmount)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Post_Type1", nPostType1.ToString());
		dicParams.Add("Post_Type2", nPostType2.ToString());
		dicParams.Add("Post_Amount", nAmount.ToString());
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Post_Box_Insert.asp", dicParams);
	}
	public static void ReqServ_PostRead(string StrID, string StrToken, string StrIDX)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("idx", StrIDX);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Post_Box_Read.asp", dicParams);
	}
	public static void ReqServ_GameStart(string StrID, string StrToken, decimal nFeverPct, decimal nBatChip1, decimal nBatChip2, string StrBatPos1, string StrBatPos2)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
        dicParams.Add("Fever_Value", nFeverPct.ToString());
		dicParams.Add("Bat_Chip_01", nBatChip1.ToString());
		dicParams.Add("Bat_Chip_02", nBatChip2.ToString());
		dicParams.Add("Batting_Value_01", StrBatPos1);
		dicParams.Add("Batting_Value_02", StrBatPos2);
		
		// Chooses between the two game endpoints: when either bet amount is zero the S endpoint is
		// used, so bets of 100 and 0 go to Bakarat_S_Game while 100 and 50 go to Bakarat_D_Game.
		// The decimal amounts are formatted with ToString, which follows the current culture.
		if(nBatChip1 == 0 || nBatChip2 == 0)
			csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Game/Bakarat_S_Game.asp", dicParams);
		else
			csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Game/Bakarat_D_Game.asp", dicParams);
	}

	public static void ReqServ_MiniGameStart(string StrID, string StrToken, string StrItemIDX, string StrGameState)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Game_State", StrGameState);

		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "game/New_MiniGame_History.asp", dicParams);
    }
	/// <summary>
	/// The continue variant adds the game ID on the same history endpoint as the start request.
	/// </summary>
	public static void ReqServ_MiniGameStart_Continue(string StrID, string StrToken, string StrItemIDX, string StrGameState, string StrGameID)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Game_State", StrGameState);
		dicParams.Add("Gmae_ID", StrGameID);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "game/New_MiniGame_History.asp", dicParams);
    }
	public static void ReqServ_MiniGameEnd(string StrID, string StrToken, string StrGameID, string StrGameState, string StrGame_Result, string StrGameChip, string StrItemIDX)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Gmae_ID", StrGameID);
		dicParams.Add("Game_State", StrGameState);
		dicParams.Add("Game_Result", StrGame_Result);
		dicParams.Add("Ga_Chip", StrGameChip);
		dicParams.Add("Result_Category", StrItemIDX);

		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "game/New_MiniGame_History.asp", dicParams);
    }
	/// <summary>
	/// Like ReqServ_MiniGameEnd, with an extra IDX field on the same history endpoint.
	/// </summary>
	public static void ReqServ_MiniGameEnd_Continue(string StrID, string StrToken, string StrGameID, string StrGameState, string StrGame_Result, string StrGameChip, string StrGameIDX, string StrItemIDX)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Gmae_ID", StrGameID);
		dicParams.Add("Game_State", StrGameState);
		dicParams.Add("Game_Result", StrGame_Result);
		dicParams.Add("Ga_Chip", StrGameChip);
		dicParams.Add("IDX", StrGameIDX);
		dicParams.Add("Result_Category", StrItemIDX);

		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "game/New_MiniGame_History.asp", dicParams);
    }

	public static void ReqServ_RouletteCheck(string StrID, string StrToken)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);

		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Game/roulette_Game_Check.asp", dicParams);
	}
	public static void ReqServ_RouletteStart(string StrID, string StrToken)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		// Game_zone is a fixed value here, and the same value is sent in the free-charge and
		// notice requests.
		dicParams.Add("Game_zone", "game_002");
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Game/roulette_Game.asp", dicParams);
	}

	public static void ReqServ_RankRead_SEASON_Total(string StrID, string StrToken, string StrPage)
    {
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("page", StrPage);

		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Ranking/Season_Total_Ranking.asp", dicParams);
	}
	public static void ReqServ_RankRead_SEASON_Max(string StrID, string StrToken, string StrPage)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("page", StrPage);

		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Ranking/Season_Max_Ranking.asp", dicParams);
	}
    public static void ReqServ_RankRead_FAMEHALL_Total(string StrID, string StrToken, string StrPage)
    {
        csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
        dicParams.Clear();
        dicParams.Add("Email_ID", StrID);
        dicParams.Add("User_Token", StrToken);
        dicParams.Add("page", StrPage);

        csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Ranking/Total_Ranking.asp", dicParams);
    }
    public static void ReqServ_RankRead_FAMEHALL_Max(string StrID, string StrToken, string StrPage)
    {
        csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
        dicParams.Clear();
        dicParams.Add("Email_ID", StrID);
        dicParams.Add("User_Token", StrToken);
        dicParams.Add("page", StrPage);

        csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Ranking/Total_Max_Ranking.asp", dicParams);
    }

	public static void ReqServ_ReviewEdit(string StrID, string StrToken)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Review_write_ok.asp", dicParams);
    }
	public static void ReqServ_ResetDevice(string StrID, string StrToken)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Member_Uni_Reset.asp", dicParams);
    }
	public static void ReqServ_RoomType(string StrID, string StrToken, string StrRoomType)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Room_Type", StrRoomType);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Game/Bakarat_Room_Type.asp", dicParams);
	}

	public static void ReqServ_MissionList(string StrID, string StrToken, string StrMissionType)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Mission_Type", StrMissionType);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Mission_List/Member_Mission_List.asp", dicParams);
	}
	public static void ReqServ_StoreBuy(string StrID, string StrToken, string StrBuyingType, string StrBuyingCode)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Buying_Type", StrBuyingType);
		dicParams.Add("Buying_Code", StrBuyingCode);

		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Buying/Member_StoreBuying.asp", dicParams);
	}
	public static void ReqServ_CharmUpLevel(string StrID, string StrToken, string StrCharmType)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Charm_Type", StrCharmType);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Charm_Up_Level.asp", dicParams);
    }

	public static void ReqServ_PurchaseRuby(string StrID, string StrToken, string Purchase, string Signature)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Purchase", Purchase);
		dicParams.Add("Signature", Signature);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Inapp/Game002_inapp.php", dicParams);
	}

	public static void ReqServ_PurchaseRuby_ReConform(string StrID, string StrToken, string StrProductId)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("productId", StrProductId);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Inapp/Innapp_Result.asp", dicParams);
	}

	public static void ReqServ_InsFreeCharge(string StrID, string StrToken, string Charge_Code)
	{
		csWWWiki.RESET_ARGS();
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		dicParams.Add("Charge_Code", Charge_Code);
		dicParams.Add("Game_zone", "game_002");

		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Ins_N_Free_Charge.asp", dicParams);
    }
	public static void ReqServ_MemberDelete(string StrID, string StrToken)
	{
		csWWWiki.RESET_ARGS();
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Member_Delete.asp", dicParams);
    }
	/// <summary>
	/// The notice list is fetched without a login: Email_ID and User_Token are sent as empty
	/// strings.
	/// </summary>
	public static void ReqServ_Notice()
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", string.Empty);
		dicParams.Add("User_Token", string.Empty);
		dicParams.Add("Game_zone", "game_002");

		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "Notice/Notice.asp", dicParams);
    }
	public static void ReqServ_MemberGameCount(string StrID, string StrToken)
	{
		csWWWiki.RESET_ARGS();
		
        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Clear();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);
		
		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST( csFlagDef.ROOT_URL + "Ranking/member_game_count.asp", dicParams );
	}

    /// <summary>
    /// Sends the push registration code with a unique device ID and no user token.
    /// </summary>
    public static void ReqServ_GCMInsert(string Gcm_code, string Unique_ID)
    {
		csWWWiki.RESET_ARGS();

        System.Collections.Generic.Dictionary<string, string> dicParams = new System.Collections.Generic.Dictionary<string, string>();
        dicParams.Clear();
        dicParams.Add("Gcm_code",   Gcm_code);
        dicParams.Add("Unique_ID",  Unique_ID);

        csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "GCM/Game002_gcm_insert.asp", dicParams);
    }

	public static void ReqServ_BroadCast(string StrID, string StrToken)
	{
		csWWWiki.RESET_ARGS();

        var dicParams = new System.Collections.Generic.Dictionary<string, string>();
		dicParams.Add("Email_ID", StrID);
		dicParams.Add("User_Token", StrToken);

		csWWWiki.GetInstance().GetComponent<csWWWiki>().POST( csFlagDef.ROOT_URL + "BroadCast/BroadCast_list.asp", dicParams );
	}

    // [메인앱 업데이트] 보상처리 기능 추가
    public static void ReqServ_Reward(string StrID, string StrToken)
    {
        // Sends the ID and token to the movie reward endpoint.
        csWWWiki.RESET_ARGS();

        System.Collections.Generic.Dictionary<string, string> dicParams = new System.Collections.Generic.Dictionary<string, string>();
        dicParams.Clear();
        dicParams.Add("Email_ID", StrID);
        dicParams.Add("User_Token", StrToken);

        csWWWiki.GetInstance().GetComponent<csWWWiki>().POST(csFlagDef.ROOT_URL + "reward/movieReward.asp", dicParams);
    }

    // 미션 정보 설정
	private void NetworkData_Mission()
	{
        // Daily missions get IDX 1 to 6 and all start at progress 0. Mission 1 needs 20 progress
        // for one charm card, mission 2 needs 50 for 2 ruby, mission 3 needs 3 for 2 ruby, and
        // missions 4 to 6 need 1 each for 2 ruby.
        for (int i = 1; i <= 6; ++i)
		{
			csMyInvenData.csMission cMission = new csMyInvenData.csMission();
			cMission.IDX = i;
			cMission.enKind = csFlagDef.en_MISSION_TAP.DAY;
			
			switch(i)
			{
			case 1:
				cMission.nMaxProgress	= 20L;
				cMission.nNowProgress	= 0L;

				cMission.enReward = csFlagDef.MISSION_REWARD_KIND.CHARM_CARD;
				cMission.nRewardCnt = 1;
				break;

			case 2:
				cMission.nMaxProgress	= 50L;
				cMission.nNowProgress	= 0L;
				
				cMission.enReward = csFlagDef.MISSION_REWARD_KIND.RUBY;
				cMission.nRewardCnt = 2;
				break;

			case 3:
				cMission.nMaxProgress	= 3L;
				cMission.nNowProgress	= 0L;
				
				cMission.enReward = csFlagDef.MISSION_REWARD_KIND.RUBY;
				cMission.nRewardCnt = 2;
				break;
			
			case 4:
			case 5:
			case 6:
				cMission.nMaxProgress	= 1L;
				cMission.nNowProgress	= 0L;
				
				cMission.enReward = csFlagDef.MISSION_REWARD_KIND.RUBY;
				cMission.nRewardCnt = 2;
				break;
			}

			// Each mission is passed to csMyInvenData.AddMissionInfo; what happens on a repeated
			// call depends on that method.
			csMyInvenData.AddMissionInfo(cMission);
		}

        // Cumulative missions get IDX 7 to 15. Targets rise from 500000 to 50000000 with ruby
        // rewards from 3 to 30. Missions 14 and 15 set only a game-chip reward and keep whatever
        // progress values a new csMission has.
        for (int i = 7; i <= 15; ++i)
		{
			csMyInvenData.csMission cMission = new csMyInvenData.csMission();
			cMission.IDX = i;
			cMission.enKind = csFlagDef.en_MISSION_TAP.CUMULATIVE;
			
			switch(i)
			{
			case 7:
				cMission.nMaxProgress	= 500000L;
				cMission.nNowProgress	= 0L;

				cMission.enReward = csFlagDef.MISSION_REWARD_KIND.RUBY;
				cMission.nRewardCnt = 3;
				break;
				
			case 8:
				cMission.nMaxProgress	= 1000000L;
				cMission.nNowProgress	= 0L;
				
				cMission.enReward = csFlagDef.MISSION_REWARD_KIND.RUBY;
				cMission.nRewardCnt = 5;
				break;
				
			case 9:
				cMission.nMaxProgress	= 2000000L;
				cMission.nNowProgress	= 0L;
				
				cMission.enReward = csFlagDef.MISSION_REWARD_KIND.RUBY;
				cMission.nRewardCnt = 10;
				break;
				
			case 10:
				cMission.nMaxProgress	= 5000000L;
				cMission.nNowProgress	= 0L;
				
				cMission.enReward = csFlagDef.MISSION_REWARD_KIND.RUBY;
				cMission.nRewardCnt = 15;
				break;
				
			case 11:
				cMission.nMaxProgress	= 10000000L;
				cMission.nNowProgress	= 0L;
				
				cMission.enReward = csFlagDef.MISSION_REWARD_KIND.RUBY;
				cMission.nRewardCnt = 20;
				break;
				
			case 12:
				cMission.nMaxProgress	= 20000000L;
				cMission.nNowProgress	= 0L;
				
				cMission.enReward = csFlagDef.MISSION_REWARD_KIND.RUBY;
				cMission.nRewardCnt = 25;
				break;

			case 13:
				cMission.nMaxProgress	= 50000000L;
				cMission.nNowProgress	= 0L;
				
				cMission.enReward = csFlagDef.MISSION_REWARD_KIND.RUBY;
				cMission.nRewardCnt = 30;
				break;

            case 14:
                cMission.enReward = csFlagDef.MISSION_REWARD_KIND.GAMECHIP;
                cMission.nRewardCnt = 200000;
                break;

            case 15:
                cMission.enReward = csFlagDef.MISSION_REWARD_KIND.GAMECHIP;
                cMission.nRewardCnt = 10000000;
                break;
			}
			
			csMyInvenData.AddMissionInfo(cMission);
		}
	}
	/// <summary>
	/// Loads the named scene with Application.LoadLevel, which replaces the current scene. The
	/// static fields above keep their values across the load.
	/// </summary>
	public void SceneChange(string StrSceneName)
	{
		UnityEngine.Application.LoadLevel(StrSceneName);
	}

}
