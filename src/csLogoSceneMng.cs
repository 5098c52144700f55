/*
 * Runs the startup network steps on the logo scene, then moves on to Scene_GameLvLogo. Start
 * launches four coroutines together, but each waits on the flag the previous one sets. That makes
 * the address fetch, the reservation lookup and the reward logging run one after another, since
 * they all read the one shared csWWWiki.RECV reply. The address fetch may overwrite server
 * addresses in csFlagDef and the lookup stores a reservation ID there. The reward step then sends
 * up to two reward logs, one for a referrer ID and one for that reservation ID.
 */
using UnityEngine;
using System;
using System.Collections;

using LitJson;


public class csLogoSceneMng : MonoBehaviour 
{
	/// <summary>
	/// These are completion flags that chain the coroutines: each is set once its step has a reply,
	/// and the next step polls it every frame.
	/// </summary>
	private bool		m_bPRIDERIA;
	private bool		m_bFindReserve;
	private bool		m_bLogReward;

	private string		m_SND_Name 		= "EFF_company_logo";

	void Start () 
	{
		this.m_bPRIDERIA	= false;
		this.m_bFindReserve	= false;
		this.m_bLogReward	= false;

		StartCoroutine(Co_PRIDERIA());
		StartCoroutine(Co_SendFindReserve());
		StartCoroutine(Co_SendLogReward());
		StartCoroutine(Co_SceneChange());
	}

	IEnumerator Co_PRIDERIA()
	{
		csLoginManager.ReqServ_PRIDERIA(csFlagDef.PRIDERIA_URL);
		while(!csWWWiki.RECV)
		{
			yield return 0;
		}
		// Set whatever the reply, so startup goes on with the addresses csFlagDef already holds
		// when the request fails; the reply below is read before any later coroutine runs.
		this.m_bPRIDERIA		= true;
		// Only an S_OK reply with a non-empty body is parsed; a key missing from the JSON leaves
		// the matching csFlagDef value as it was.
		if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			if(csWWWiki.RECV_VAL.Length > 0)
			{
				JsonData jData = JsonMapper.ToObject(csWWWiki.RECV_VAL);
				// The per-app key has the app ID appended, so app ID X reads webServerURL_X.
				string StrKey = "webServerURL_"+csFlagDef.m_StrAppID;
				if(jData.Keys.Contains(StrKey))
				{
					csFlagDef.ROOT_URL		= jData[StrKey].ToString();
				}
				StrKey = "webServerURL_KAH";
				if(jData.Keys.Contains(StrKey))
				{
					csFlagDef.CENTER_SERV_ROOT_URL	= jData[StrKey].ToString();
					StrKey = "webServerExt_KAH";
					if(jData.Keys.Contains(StrKey))
					{
						csFlagDef.CENTER_SERV_ROOT_URL_EXTENSION	= jData[StrKey].ToString();
					}
					// This is built only when webServerURL_KAH is present: root R and extension E
					// give RcreateInvitationE?{0}, with {0} kept as a placeholder. A missing
					// webServerExt_KAH leaves the earlier extension in place.
					csFlagDef.FRI_INVITE_URL = csFlagDef.CENTER_SERV_ROOT_URL+"createInvitation"+csFlagDef.CENTER_SERV_ROOT_URL_EXTENSION+"?{0}";
				}
				StrKey = "gcmServerURL_KAH";
				if(jData.Keys.Contains(StrKey))
				{
					csFlagDef.GCM_SERV_ROOT_URL	= jData[StrKey].ToString();
				}
			}
		}
	}

	IEnumerator Co_SendFindReserve()
	{
		while(!m_bPRIDERIA)
		{
			yield return 0;
		}

		string	StrErrCode	= string.Empty;
		string	StrErrMSG	= string.Empty;

		string StrState = string.Empty;
		// The second MD5 key is filled with the current year as text only when empty; the verify
		// codes in Co_SendLogReward pass it on.
		if(csFlagDef.m_StrMD5Key2.Length == 0)
		{
			csFlagDef.m_StrMD5Key2		= DateTime.Now.Year.ToString();
		}
		csDeviceInfo device = GameObject.Find("DeviceInfo").GetComponent<csDeviceInfo>();
		// The device ID is asked of csDeviceInfo only when none is cached. The answer is awaited
		// through device.IS_RCV and kept in csLoginManager.DEVICE_ID for the later steps.
		if(csLoginManager.DEVICE_ID.Length == 0)
		{
			device.GetDeviceID();
			while(!device.IS_RCV)
			{
				yield return 0;
			}
			csLoginManager.DEVICE_ID	= device.RCV_VAL;
		}

		//예약확인
		string StrArg = "json={\"appID\":\""+csFlagDef.m_StrAppID+"\",\"deviceID\":\""+csLoginManager.DEVICE_ID+"\"}";
		StrState = StrArg;
		// This is cleared before the lookup, so a failed or non-200 reply leaves it empty and
		// Co_SendLogReward then skips the reservation reward.
		csFlagDef.m_StrReservationID = string.Empty;
		csLoginManager.ReqServ_FindReserve(StrArg);
		while(!csWWWiki.RECV)
		{
			yield return 0;
		}
		// Set whatever the reply, so startup goes on even when the lookup fails or its reply
		// does not parse; the reply below is read before any later coroutine runs.
		this.m_bFindReserve		= true;
		if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			if(csWWWiki.RECV_VAL.Length > 0)
			{
				JsonData jData = JsonMapper.ToObject(csWWWiki.RECV_VAL);
				string StrKey = "errCode";
				if(jData.Keys.Contains(StrKey))
				{
					StrErrCode = jData[StrKey].ToString();
				}
				StrKey = "errMsg";
				if(jData.Keys.Contains(StrKey))
				{
					StrErrMSG = jData[StrKey].ToString();
				}

				// errCode is compared as text, and only "200" stores the reservation ID, even when
				// the body carries one.
				if(StrErrCode == "200")
				{
					StrKey = "reservationID";
					if(jData.Keys.Contains(StrKey))
					{
						csFlagDef.m_StrReservationID = jData[StrKey].ToString();
					}
				}
			}
		}
		StrState = "1.errCode="+StrErrCode+",errorMsg="+StrErrMSG;
	}

	IEnumerator Co_SendLogReward()
	{
		// Starts false so that Co_SceneChange keeps waiting until both reward branches below are
		// done or skipped.
		m_bLogReward	= false;
		while(!m_bFindReserve)
		{
			yield return 0;
		}

		string	StrErrCode	= string.Empty;
		string	StrErrMSG	= string.Empty;
		string	StrState	= string.Empty;

		csDeviceInfo device = GameObject.Find("DeviceInfo").GetComponent<csDeviceInfo>();
		if(csLoginManager.DEVICE_ID.Length == 0)
		{
			device.GetDeviceID();
			while(!device.IS_RCV)
			{
				yield return 0;
			}
			csLoginManager.DEVICE_ID	= device.RCV_VAL;
		}
		// A referrer ID is fetched only when none is cached; if the device returns none, it stays
		// empty and the referrer reward is skipped.
		if(csLoginManager.REFERRER_ID.Length == 0)
		{
			device.GetReferrerId();
			while(!device.IS_RCV)
			{
				yield return 0;
			}
			csLoginManager.REFERRER_ID	= device.RCV_VAL;
		}
		if(csLoginManager.REFERRER_ID.Length > 0)
		{
			// The verify code comes from csDeviceInfo.GetMD5String, given the app ID, both MD5
			// keys and the app ID, login ID, device ID and referrer ID joined with no separator.
			// For example, A, U, D and R join to AUDR.
			device.GetMD5String(csFlagDef.m_StrAppID,csFlagDef.m_StrMD5Key1,csFlagDef.m_StrMD5Key2,(csFlagDef.m_StrAppID+csLoginManager.LOGIN_ID+csLoginManager.DEVICE_ID+csLoginManager.REFERRER_ID));
			while(!device.IS_RCV)
			{
				yield return 0;
			}
			string StrVerifyCode = device.RCV_VAL;
			string StrKeep = string.Empty;
			
			
			//예약로그보상
			string StrArg = "json={\"appID\":\""+csFlagDef.m_StrAppID+"\",\"userID\":\""+csLoginManager.LOGIN_ID+"\",\"deviceID\":\""+csLoginManager.DEVICE_ID+"\",\"fromString\":\""+csLoginManager.REFERRER_ID+"\",\"verifyCode\":\""+StrVerifyCode+"\",\"keep\":\""+StrKeep+"\"}";
			StrState = StrArg;
			csLoginManager.ReqServ_LogReward(StrArg);
			while(!csWWWiki.RECV)
			{
				yield return 0;
			}
			if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
			{
				if(csWWWiki.RECV_VAL.Length > 0)
				{
					JsonData jData = JsonMapper.ToObject(csWWWiki.RECV_VAL);
					string StrKey = "errCode";
					if(jData.Keys.Contains(StrKey))
					{
						StrErrCode = jData[StrKey].ToString();
					}
					StrKey = "errMsg";
					if(jData.Keys.Contains(StrKey))
					{
						StrErrMSG = jData[StrKey].ToString();
					}
					// Only an errCode of "200" makes the device remove its stored referrer ID, and
					// the step waits for that before going on.
					if(StrErrCode == "200")
					{
						device.GetRemoveReferrerId();
						while(!device.IS_RCV)
						{
							yield return 0;
						}
					}
				}
				StrState = "2.errCode="+StrErrCode+",errorMsg="+StrErrMSG;
			}
		}

		// This branch does not depend on the referrer branch: with both IDs present, two reward
		// logs are sent, referrer first, each awaiting its own reply.
		if(csFlagDef.m_StrReservationID.Length > 0)
		{
			// Same inputs as the referrer verify code, with the reservation ID in place of the
			// referrer ID.
			device.GetMD5String(csFlagDef.m_StrAppID,csFlagDef.m_StrMD5Key1,csFlagDef.m_StrMD5Key2,(csFlagDef.m_StrAppID+csLoginManager.LOGIN_ID+csLoginManager.DEVICE_ID+csFlagDef.m_StrReservationID));
			while(!device.IS_RCV)
			{
				yield return 0;
			}
			string StrVerifyCode = device.RCV_VAL;
			string StrKeep = string.Empty;
			//예약로그보상
			string StrArg = "json={\"appID\":\""+csFlagDef.m_StrAppID+"\",\"userID\":\""+csLoginManager.LOGIN_ID+"\",\"deviceID\":\""+csLoginManager.DEVICE_ID+"\",\"reservationID\":\""+csFlagDef.m_StrReservationID+"\",\"verifyCode\":\""+StrVerifyCode+"\",\"keep\":\""+StrKeep+"\"}";
			StrState = StrArg;
			csLoginManager.ReqServ_LogReward(StrArg);
			while(!csWWWiki.RECV)
			{
				yield return 0;
			}
			if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
			{
				if(csWWWiki.RECV_VAL.Length > 0)
				{
					JsonData jData = JsonMapper.ToObject(csWWWiki.RECV_VAL);
					string StrKey = "errCode";
					if(jData.Keys.Contains(StrKey))
					{
						StrErrCode = jData[StrKey].ToString();
					}
					StrKey = "errMsg";
					if(jData.Keys.Contains(StrKey))
					{
						StrErrMSG = jData[StrKey].ToString();
					}
				}
				StrState = "3.errCode="+StrErrCode+",errorMsg="+StrErrMSG;
			}
		}
		// Reached whether the replies succeed or fail, or when both branches are skipped.
		m_bLogReward	= true;
	}

	IEnumerator Co_SceneChange()
	{
		// The scene loads only after the lookup and the reward step have both finished.
		// m_bLogReward alone already implies the first, since Co_SendLogReward waits for
		// m_bFindReserve.
		while(!m_bFindReserve)
		{
			yield return 0;
		}
		while(!m_bLogReward)
		{
			yield return 0;
		}
		Application.LoadLevel("Scene_GameLvLogo");

		yield return 0;
	}
}
