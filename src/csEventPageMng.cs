/*
 * Keeps a static, process-wide table of event pages keyed by lowercased URL, each holding an ID, a
 * start, end and now time, and a "closed for today" flag. Callers register pages with AddPageInfo,
 * flip the flag with SetTodayClose, and read back single entries, every entry, or the number still
 * open. Being static, the table outlives scene loads until ClearPageInfo empties it.
 */
using System;
using System.Collections;
using UnityEngine;


public class csEventPageMng : MonoBehaviour
{
	public struct st_Page
	{
		public	int			m_nID;
		public string 		m_StrURL;
		public DateTime 	m_dtTime_Start;
		public DateTime 	m_dtTime_End;
        public DateTime 	m_dtTime_Now;
        public	bool		m_bTodayClose;
	
		public st_Page(int nID, string StrURL, DateTime dt_Start, DateTime dt_End, DateTime dt_Now, bool bTodayClose)
		{
			m_nID = nID;
			m_StrURL = StrURL;
			m_dtTime_Start = dt_Start;
			m_dtTime_End = dt_End;
            m_dtTime_Now = dt_Now;
			m_bTodayClose = bTodayClose;
		}
	}
	
	
	
	
	/// <summary>
	/// Keys are lowercased URL strings and values are boxed st_Page structs, so any change must be
	/// written back into the table.
	/// </summary>
	static Hashtable m_htPageData = new Hashtable();
	
	
	public static void AddPageInfo(int nID, string StrURL, DateTime dt_start, DateTime dt_end, DateTime dt_now, bool bTodayClose)
	{
		// Lowercasing makes "Page.HTML" and "page.html" the same key; adding an existing URL
		// replaces its entry.
		StrURL = StrURL.ToLower();
		st_Page	info = new st_Page(nID, StrURL, dt_start, dt_end, dt_now, bTodayClose);
		
		if(m_htPageData.Contains(StrURL))
		{
			m_htPageData[StrURL] = info;
		}
		else
		{
			m_htPageData.Add(StrURL, info);
		}
	}
	
	public static void SetTodayClose(string StrURL, bool bClose)
	{
		StrURL = StrURL.ToLower();
		// The URL must already be registered, because a missing key yields null, which cannot be
		// unboxed to st_Page.
		st_Page info = (st_Page)m_htPageData[StrURL];
		info.m_bTodayClose = bClose;
		// st_Page is a struct, so the edited copy has to be stored again or the flag change is
		// lost.
		m_htPageData[StrURL] = info;
	}
	
	public static bool IsContain(string StrURL)
	{		
		StrURL = StrURL.ToLower();
		
		// A missing key gives null from the Hashtable, so this returns false instead of throwing.
		return m_htPageData[StrURL] ==null?false:true;
	}
	                                                                                       
	public static st_Page GetPageInfo(string StrURL)
	{
		StrURL = StrURL.ToLower();
		return (st_Page)m_htPageData[StrURL];
	}
	
	/// <summary>
	/// Stores under StrURL exactly as passed, so the other methods, which lowercase their keys,
	/// find the entry only when the caller passes it already lowercased.
	/// </summary>
	public static void UpdatePageInfo(string StrURL, st_Page info)
	{
		Debug.Log("UpdatePageInfo");
		m_htPageData[StrURL] = info;
	}
	
	/// <summary>
	/// Returns copies of the structs in Hashtable enumeration order, which is unspecified.
	/// </summary>
	public static ArrayList GetPageInfoAll()
	{
		ArrayList InfoList = new ArrayList();
		foreach(string key in m_htPageData.Keys)
		{
			st_Page	info = (st_Page)m_htPageData[key];
			InfoList.Add(info);
		}
		return InfoList;
	}
	
	
	/// <summary>
	/// Counts only entries whose m_bTodayClose is false; an empty table gives 0.
	/// </summary>
	public static int GetOpenPageCount()
	{
		int nList = 0;
		foreach(string key in m_htPageData.Keys)
		{
			st_Page	info = (st_Page)m_htPageData[key];
			if(info.m_bTodayClose == false) {nList++;continue;}
		}
		return nList;
	}
	
	public static void ClearPageInfo()
	{
		m_htPageData.Clear();
	}
}
