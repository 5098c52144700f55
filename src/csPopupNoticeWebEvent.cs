/*
 * Shows up to five event web pages one after another in a single popup. Awake gives each child web
 * view its URL from the event page list. ShowPopup opens the first child that reports loaded and
 * tracks it in m_nOpenIDX. Each close request hides the current page and moves on to the next slot
 * if that slot is loaded. Otherwise it hides every child, saves the event page info and closes the
 * popup.
 */
using UnityEngine;
using System.Collections;

public class csPopupNoticeWebEvent : csPopupBase
{
	Transform m_Child_News_1;
	Transform m_Child_News_2;
	Transform m_Child_News_3;
	Transform m_Child_News_4;
	Transform m_Child_News_5;

	/// <summary>
	/// Number of the child page on screen, 1 to 5; 0 means none, which ShowPopup sets before it
	/// searches.
	/// </summary>
	int m_nOpenIDX = 1;

	void Awake()
	{
		m_Child_News_1 = transform.FindChild("bg").FindChild("1");
		m_Child_News_2 = transform.FindChild("bg").FindChild("2");
		m_Child_News_3 = transform.FindChild("bg").FindChild("3");
		m_Child_News_4 = transform.FindChild("bg").FindChild("4");
		m_Child_News_5 = transform.FindChild("bg").FindChild("5");

		// 로드
		{
			ArrayList arList = csEventPageMng.GetPageInfoAll();

			for(int i = 0; i < arList.Count; i++)
			{
				csEventPageMng.st_Page stPage = (csEventPageMng.st_Page)arList[i];
				// Only IDs 1 to 5 that are not closed for today get a URL; any other ID is
				// skipped, so its slot stays unloaded.
				if(stPage.m_nID == 1 && stPage.m_bTodayClose == false )
				{
					m_Child_News_1.GetComponent<csNewsUniWeb>().LoadWebView(stPage.m_StrURL);
				}
				else if(stPage.m_nID == 2 && stPage.m_bTodayClose == false )
				{
					m_Child_News_2.GetComponent<csNewsUniWeb>().LoadWebView(stPage.m_StrURL);
				}
				else if(stPage.m_nID == 3 && stPage.m_bTodayClose == false )
				{
					m_Child_News_3.GetComponent<csNewsUniWeb>().LoadWebView(stPage.m_StrURL);
				}
				else if(stPage.m_nID == 4 && stPage.m_bTodayClose == false )
				{
					m_Child_News_4.GetComponent<csNewsUniWeb>().LoadWebView(stPage.m_StrURL);
				}
				else if(stPage.m_nID == 5 && stPage.m_bTodayClose == false )
				{
					m_Child_News_5.GetComponent<csNewsUniWeb>().LoadWebView(stPage.m_StrURL);
				}
			}
		}
	}

	public override void ShowPopup(GameObject objRcv)
	{
		base.ShowPopup(objRcv);

		m_nOpenIDX = 0;
		if(m_Child_News_1.GetComponent<csNewsUniWeb>().IsLoad())
		{
			m_nOpenIDX = 1;
			m_Child_News_1.GetComponent<csNewsUniWeb>().ShowWebView();
		}
		else if(m_Child_News_2.GetComponent<csNewsUniWeb>().IsLoad())
		{
			m_nOpenIDX = 2;
			m_Child_News_2.GetComponent<csNewsUniWeb>().ShowWebView();
		}
		else if(m_Child_News_3.GetComponent<csNewsUniWeb>().IsLoad())
		{
			m_nOpenIDX = 3;
			m_Child_News_3.GetComponent<csNewsUniWeb>().ShowWebView();
		}
		else if(m_Child_News_4.GetComponent<csNewsUniWeb>().IsLoad())
		{
			m_nOpenIDX = 4;
			m_Child_News_4.GetComponent<csNewsUniWeb>().ShowWebView();
		}
		else if(m_Child_News_5.GetComponent<csNewsUniWeb>().IsLoad())
		{
			m_nOpenIDX = 5;
			m_Child_News_5.GetComponent<csNewsUniWeb>().ShowWebView();
		}

		 
		// With no page loaded, closing at once with index 0 skips every branch in ClosePopup and
		// goes straight to hiding all children and saving.
		if(m_nOpenIDX == 0)
		{ 
			ClosePopup();
		}
	}

	public override void ClosePopup ()
	{
		// Only the slot right after the current one is checked: for example, with page 1 open,
		// slot 2 unloaded and slot 3 loaded, the popup closes without showing page 3.
		if(m_nOpenIDX == 1 )
		{
			m_Child_News_1.gameObject.SetActive(false);

			if(m_Child_News_2.GetComponent<csNewsUniWeb>().IsLoad())
			{
				m_nOpenIDX = 2;
				m_Child_News_2.GetComponent<csNewsUniWeb>().ShowWebView();
				return;
			}
		}
		else if(m_nOpenIDX == 2 )
		{
			m_Child_News_2.gameObject.SetActive(false);

			if(m_Child_News_3.GetComponent<csNewsUniWeb>().IsLoad())
			{
				m_nOpenIDX = 3;
				m_Child_News_3.GetComponent<csNewsUniWeb>().ShowWebView();
				return;
			}
		}
		else if(m_nOpenIDX == 3 )
		{
			m_Child_News_3.gameObject.SetActive(false);

			if(m_Child_News_4.GetComponent<csNewsUniWeb>().IsLoad())
			{
				m_nOpenIDX = 4;
				m_Child_News_4.GetComponent<csNewsUniWeb>().ShowWebView();
				return;
			}
		}
		else if(m_nOpenIDX == 4 )
		{
			m_Child_News_4.gameObject.SetActive(false);

			if(m_Child_News_5.GetComponent<csNewsUniWeb>().IsLoad())
			{
				m_nOpenIDX = 5;
				m_Child_News_5.GetComponent<csNewsUniWeb>().ShowWebView();
				return;
			}
		}

		// This point is reached from slot 5, from index 0, or when the next slot is not loaded.
		m_Child_News_1.gameObject.SetActive(false);
		m_Child_News_2.gameObject.SetActive(false);
		m_Child_News_3.gameObject.SetActive(false);
		m_Child_News_4.gameObject.SetActive(false);
		m_Child_News_5.gameObject.SetActive(false);
			
		csPatchManager.SaveEventPageInfo();
		base.ClosePopup();
	}

	public override void ClickButton(string btname)
	{
		// close
		if( btname.Contains("bt_close") == true )
		{
			// The close button moves on to the next loaded page rather than always closing the
			// popup.
			ClosePopup();
		}
	}

	// 오늘 하루 닫기
	public void TodayClose(string StrURL, bool bTodayClose)
	{
		csEventPageMng.SetTodayClose(StrURL, bTodayClose);
	}
}
