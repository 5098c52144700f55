/*
 * Represents one mail row. SetPostInfo gives it its record before Start, which fills both labels
 * and the reward icon from the record's context codes. Start then begins a timer showing the time
 * left until the end time, measured on the server clock, and disables the reward button when time
 * runs out. The lookup methods also serve the claim button when it builds the gain popup.
 */
using UnityEngine;
using System.Collections;

public class csPostItem : MonoBehaviour {

	private csGroupPostItems.st_Post_Info m_PostInfo;
	/// <summary>
	/// Server time minus device time at parse, added to the device clock to estimate server time.
	/// For example, server 12:00:00 and device 11:59:50 give +10 s, so a device time of 12:05:00
	/// reads as 12:05:10.
	/// </summary>
	private System.TimeSpan m_tsGap_DeviceAndServ;
	private Transform m_objTime;
	private Transform m_objBtReward;

	public csGroupPostItems.st_Post_Info POST_INFO
	{
		get { return m_PostInfo; }
	}

	void Start()
	{
		// 디바이스 시간과 서버 시간의 차이
		m_tsGap_DeviceAndServ = (m_PostInfo.m_dtTimeNowServ - m_PostInfo.m_dtTimeNowDevice);

		Transform objInfoTrans = transform.FindChild("info");
		objInfoTrans.FindChild("txt_context1").GetComponent<UILabel>().text
			= GetStringContext1(m_PostInfo.m_nContext_1);

		// The text from GetStringContext2 is a format string that takes the count as {0}; context
		// 2 of 1 passes the count as coins.
		if(m_PostInfo.m_nContext_2 == 1)
		{
			objInfoTrans.FindChild("txt_context2").GetComponent<UILabel>().text
				= string.Format(GetStringContext2(m_PostInfo.m_nContext_2),
				                csNumericaDef.GetCoinsToText(m_PostInfo.m_nCount));
		}
		else
		{
			objInfoTrans.FindChild("txt_context2").GetComponent<UILabel>().text
				= string.Format(GetStringContext2(m_PostInfo.m_nContext_2),
				                m_PostInfo.m_nCount.ToString());
		}

		// 만료 시간 버튼
		m_objTime = transform.FindChild("time");

		// 여의주 버튼
		m_objBtReward = transform.FindChild("bt_reward");
		m_objBtReward.GetComponent<UIButton>().isEnabled = true;
		m_objBtReward.FindChild("ico").GetComponent<UISprite>().spriteName
			= GetString_RewardSpriteName(m_PostInfo.m_nContext_2);

		StartCoroutine(Co_TimeCheck());
	}
	
	private IEnumerator Co_TimeCheck()
	{
		UILabel ComLabel = m_objTime.GetComponent<UILabel>();

		System.DateTime dt_end = m_PostInfo.m_dtTimeEnd;

		System.TimeSpan ts = dt_end - (System.DateTime.Now + m_tsGap_DeviceAndServ);

		// A context 1 of 3, or a year or more left, shows a fixed text once with no countdown.
		if(m_PostInfo.m_nContext_1 == 3 // 루비 지급
		   || ts.TotalDays >= 365) // 1년보다 시간이 같거나 많으면
		{
			string StrTime = csLanguageMng.GetText("T_330");
			ComLabel.text = string.Format(csLanguageMng.GetText("T_200"), StrTime);
		}
		else
		{
			bool bHaveTime = true;
			// Refreshes once a second and shows the two largest nonzero units: 1 h 5 min 30 s
			// shows hours and minutes, while 40 s shows seconds only.
			while(bHaveTime)
			{
				ts = dt_end - (System.DateTime.Now + m_tsGap_DeviceAndServ);

				string StrTime = string.Empty;
				if(ts.Days > 0)
				{
					StrTime = string.Format("{0}{1} {2}{3}"
					                        , ts.Days, csLanguageMng.GetText("T_201")
					                        , ts.Hours, csLanguageMng.GetText("T_202"));
				}
				else if(ts.Hours > 0)
				{
					StrTime = string.Format("{0}{1} {2}{3}"
					                        , ts.Hours, csLanguageMng.GetText("T_202")
					                        , ts.Minutes, csLanguageMng.GetText("T_203"));
				}
				else if(ts.Minutes > 0)
				{
					StrTime = string.Format("{0}{1} {2}{3}"
					                        , ts.Minutes, csLanguageMng.GetText("T_203")
					                        , ts.Seconds, csLanguageMng.GetText("T_204"));
				}
				else if(ts.Seconds > 0)
				{
					StrTime = string.Format("{0}{1}"
					                        , ts.Seconds, csLanguageMng.GetText("T_204"));
				}
				else
				{
					// Under one second left or past the end, every part is zero or negative, so
					// the row shows the expired text, disables the reward button and stops.
					StrTime = csLanguageMng.GetText("T_205");
					m_objBtReward.GetComponent<UIButton>().isEnabled = false;
					bHaveTime = false;
				}
				ComLabel.text = string.Format(csLanguageMng.GetText("T_200"), StrTime);

				yield return new WaitForSeconds(1.0f);
			}
		}

		yield return null;
	}

	public void SetPostInfo(csGroupPostItems.st_Post_Info info)
	{
		m_PostInfo = info;
	}
	
	/// <summary>
	/// Codes 1 to 9 and 11 have texts; any other code, including 10, gives an empty label.
	/// </summary>
	public string GetStringContext1(int nIDX)
	{
		// Context-> 1:패트공지, 2:게임공지 3:루비지급,
		//			 4:미백전용비료,
		//			 5:하양발효비료,
		//			 6:파랑발효비료,
		//			 7:보라발효비료,
		//			 8:빨강발효비료
		switch(nIDX)
		{
		case 1:
			return csLanguageMng.GetText("T_185");

		case 2:
			return csLanguageMng.GetText("T_186");

		case 3:
			return csLanguageMng.GetText("T_187");

		case 4:
			return csLanguageMng.GetText("T_188");

		case 5:
			return csLanguageMng.GetText("T_189");

		case 6:
			return csLanguageMng.GetText("T_190");

		case 7:
			return csLanguageMng.GetText("T_191");

		case 8:
			return csLanguageMng.GetText("T_192");

		case 9:
			return csLanguageMng.GetText("T_334");

		case 11:
			return csLanguageMng.GetText("T_375");
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Only codes 1 to 7 have texts; others give an empty format string, so the count is not shown.
	/// </summary>
	public string GetStringContext2(int nIDX)
	{
		switch(nIDX)
		{
		case 1:
			return csLanguageMng.GetText("T_193");

		case 2:
			return csLanguageMng.GetText("T_194");

		case 3:
			return csLanguageMng.GetText("T_195");

		case 4:
			return csLanguageMng.GetText("T_196");

		case 5:
			return csLanguageMng.GetText("T_197");

		case 6:
			return csLanguageMng.GetText("T_198");

		case 7:
			return csLanguageMng.GetText("T_199");
		}
		
		return string.Empty;
	}
	
	/// <summary>
	/// Codes 3 and 4 share a sprite; codes outside 1 to 7 give an empty sprite name.
	/// </summary>
	public string GetString_RewardSpriteName(int nIDX)
	{
		switch(nIDX)
		{
		case 1:
			return "mailpopup_chip";

		case 2:
			return "mailpopup_luby";

		case 3:
			return "shoplist_potion";

		case 4:
			return "shoplist_potion";

		case 5:
			return "shoplist_charming";

		case 6:
			return "shoplist_charming02";

		case 7:
			return "mailpopup_key";
		}
		
		return string.Empty;
	}	
}
