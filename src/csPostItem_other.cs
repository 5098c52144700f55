/*
 * Runs one mail row whose reward expires three days after its start time. SetPostInfo has to be
 * called before Start runs. Start fills the two text lines, picks the reward icon and starts
 * Co_TimeCheck. The countdown uses device time shifted by the server–device gap stored in the post
 * info and refreshes the label every second. When the time runs out, it shows the expired text and
 * disables the reward button. Three switch methods turn context codes into text keys and sprite
 * names, and any code without a case gives an empty string.
 */
using System;
using System.Collections;
using UnityEngine;

public class csPostItem_other : MonoBehaviour
{
	csGroupPostItems.st_Post_Info m_PostInfo;
	public csGroupPostItems.st_Post_Info POST_INFO	{	get { return m_PostInfo;	}	}
	
	TimeSpan m_tsGap_DeviceAndServ;

    Transform m_objTime;
    Transform m_objBtReward;

	// Use this for initialization
	void Start () 
	{
		// The gap is server time minus device time. Adding it to DateTime.Now estimates the
		// server's current time; for example, a server 5 minutes ahead gives +5 minutes.
		m_tsGap_DeviceAndServ = m_PostInfo.m_dtTimeNowServ-m_PostInfo.m_dtTimeNowDevice;

        Transform objContent = transform.FindChild("info");
        objContent.FindChild("txt_context1").GetComponent<UILabel>().text = GetStringContext1(m_PostInfo.m_nContext_1);
		// Context code 5 shows the count as coin text from csNumericaDef. Every other code shows
		// the count as a plain integer.
		if(m_PostInfo.m_nContext_2 == 5)
		{
			objContent.FindChild("txt_context2").GetComponent<UILabel>().text = string.Format( GetStringContext2(m_PostInfo.m_nContext_2), csNumericaDef.GetCoinsToText( m_PostInfo.m_nCount ));
		}
		else
		{
			objContent.FindChild("txt_context2").GetComponent<UILabel>().text = string.Format( GetStringContext2(m_PostInfo.m_nContext_2), m_PostInfo.m_nCount.ToString() );
		}

        m_objTime = transform.FindChild("time");
        m_objBtReward = transform.FindChild("bt_reward");
        
        m_objBtReward.GetComponent<UIButton>().isEnabled = true;
        m_objBtReward.FindChild("ico").GetComponent<UISprite>().spriteName = GetString_RewardSpriteName(m_PostInfo.m_nContext_2);

        StartCoroutine(Co_TimeCheck());
	}
	IEnumerator Co_TimeCheck()
	{
        UILabel ComLabel = m_objTime.GetComponent<UILabel>();
        bool bHaveTime = true;
        // The reward expires exactly three days after m_dtTimeStart.
        DateTime dt_end = m_PostInfo.m_dtTimeStart.AddDays(3);
        while (bHaveTime)
        {
            TimeSpan ts = dt_end - (DateTime.Now + m_tsGap_DeviceAndServ);
            string StrTime = string.Empty;
            // Only the two largest units are shown. For example, 1 day 4 hours 30 minutes left
            // shows the day and hours parts.
            if (ts.Days > 0)
            {				
				StrTime = ts.Days + csLanguageMng.GetText( "T_201" ) +" "+ ts.Hours + csLanguageMng.GetText( "T_202" );
            }
            else if (ts.Hours > 0)
            {				
            	StrTime = ts.Hours + csLanguageMng.GetText( "T_202" ) +" "+ ts.Minutes + csLanguageMng.GetText( "T_203" );
            }
			else if (ts.Minutes > 0)
            {
            	StrTime = ts.Minutes + csLanguageMng.GetText( "T_203" ) +" "+ ts.Seconds + csLanguageMng.GetText( "T_204" );
            }
            else if (ts.Seconds > 0)
            {
				StrTime = ts.Seconds + csLanguageMng.GetText( "T_204" );
            }
            else 
            {
				// Reached once the days, hours, minutes and seconds are all zero or less. The
				// label is written once more and the loop stops after this pass.
				StrTime = csLanguageMng.GetText( "T_205" );
				m_objBtReward.GetComponent<UIButton>().isEnabled = false;
				
                bHaveTime = false;
            }

			ComLabel.text = string.Format( csLanguageMng.GetText( "T_200" ), StrTime);
			yield return new WaitForSeconds(1f);
        }

		yield return null;
	}

	public void SetPostInfo(csGroupPostItems.st_Post_Info info)
	{
		m_PostInfo = info;
	}
	public string GetStringContext1(int nIDX)//Ï≤´Î≤àÏß∏ Ï§Ñ Ïª®ÌÖçÏä§Ìä∏
	{
		switch(nIDX)
		{
		case 1:	return csLanguageMng.GetText( "T_185" );
		case 2:	return csLanguageMng.GetText( "T_186" );
		case 3:	return csLanguageMng.GetText( "T_187" );
		case 4:	return csLanguageMng.GetText( "T_188" );
		case 5:	return csLanguageMng.GetText( "T_189" );
		case 6:	return csLanguageMng.GetText( "T_190" );
		case 7:	return csLanguageMng.GetText( "T_191" );
		case 8:	return csLanguageMng.GetText( "T_192" );
        case 9: return csLanguageMng.GetText("T_334");
		default: return string.Empty;
		}
	}
	public string GetStringContext2(int nIDX)
	{
        switch (nIDX)
        {
        case 1: return csLanguageMng.GetText("T_193");
        case 2: return csLanguageMng.GetText("T_194");
        case 3: return csLanguageMng.GetText("T_195");
        case 4: return csLanguageMng.GetText("T_196");
        case 5: return csLanguageMng.GetText("T_197");
        case 6: return csLanguageMng.GetText("T_198");
        case 7: return csLanguageMng.GetText("T_199");
        default: return string.Empty;
        }
	}

	public string GetString_RewardSpriteName(int nIDX)
	{
		switch(nIDX)
		{
		case 1: return "shoplist_charming";
		case 2: return "shoplist_charming02";
		case 3: return "shoplist_potion";
		case 4: return "shoplist_potion";
		case 5: return "mailpopup_chip";
		case 6: return "mailpopup_key";
		case 7: return "mailpopup_luby";
		default: return string.Empty;
		}
	}
}
