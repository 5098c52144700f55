/*
 * Builds and pages the best-rank list in the Rank popup's Group_Best panel. The static ClearAndAdd
 * stores the first page of rows and the player's own entry; this cache is shared by all instances
 * and stays after they are disabled. OnEnable calls ReflashData, which rebuilds the rows from the
 * cache, puts a more button below them and re-seats the scroll camera. The more button calls
 * ReqAndAddMoreData. Its coroutine asks the server for page PAGE+1 of the season or fame-hall
 * total ranking and waits for csWWWiki.RECV. When rows come back it advances PAGE and appends them
 * through AddMoreData.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using System.Collections.Generic;

public class csGroupRankItems_Best : MonoBehaviour {

	/// <summary>
	/// PAGE goes back to 1 in ReflashData and moves on only when a request returns rows, so an
	/// empty or failed page is asked for again on the next click.
	/// </summary>
	static int m_nPage=1;
	static public int PAGE	{	get { return m_nPage;	}	set { m_nPage = value;	}	}

	/// <summary>
	/// ClearAndAdd replaces the contents and AddMoreData appends to them, so the count always
	/// matches the rows built under Offset.
	/// </summary>
	static ArrayList m_ArrRanks = new ArrayList();
    static csRankItem.st_Rank_Info m_stMyInfo;

	/// <summary>
	/// Set while a page request is running, so more clicks cannot start a second request.
	/// </summary>
	bool m_bReqServ;

	void OnEnable()
	{        
		// Disabling stops Co_ReqServ before it clears the flag.
		m_bReqServ = false;
		ReflashData();
	}

	public void ReqAndAddMoreData()
	{
		if(m_bReqServ)	return;
		
		m_bReqServ=true;
		StartCoroutine(Co_ReqServ());
	}
	IEnumerator Co_ReqServ()
	{
		// For example, with PAGE at 1 the server is asked for page "2".
		int nPage = PAGE+1;

        if (csPopupRank.RANK_KIND == csFlagDef.enRANK_KIND.SEASON)
        {
            csLoginManager.ReqServ_RankRead_SEASON_Total(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, nPage.ToString());
        }
        else
        {
            csLoginManager.ReqServ_RankRead_FAMEHALL_Total(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN, nPage.ToString());
        }

		while(!csWWWiki.RECV) yield return null;

        ArrayList arr_data = new ArrayList();
        csRankItem.st_Rank_Info stMyInfo_Best=new csRankItem.st_Rank_Info();
        // A reply other than S_OK leaves the list and PAGE unchanged, and the request flag is
        // still cleared at the end.
        if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			// Records are split by '|' and fields by ','. Each field has the form key=value.
			// Record 0 holds the period dates, record 1 the player's own entry, and every later
			// record is one list row.
			string[] rets = csWWWiki.RECV_VAL.Split('|');

            for (int i = 0; i < rets.Length; i++)
			{
				string[] vals = rets[i].Split(',');
				// Records with fewer than three fields are skipped wherever they appear, which
				// also keeps vals[0] to vals[2] valid in the date loop below.
				if(vals.Length >= 3)
				{
                    if (i == 0)
                    {
                        // In fame-hall mode the period record is ignored, so only a season reply
                        // sets the period text times.
                        if (csPopupRank.RANK_KIND == csFlagDef.enRANK_KIND.FAMEHALL)
                            continue;

                        for (int j = 0; j < 3; j++)
                        {
                            string[] val = vals[j].Split('=');
                            if (val.Length == 2)
                            {
                                if(val[0].ToLower() == "start_date")
                                {
                                    // Convert.ToDateTime reads the text with the current culture's
                                    // date format.
                                    csRankPeriodText.TIME_START = System.Convert.ToDateTime(val[1]);
                                }
                                else if(val[0].ToLower() == "end_date")
                                {
                                    csRankPeriodText.TIME_END = System.Convert.ToDateTime(val[1]);
                                }
                                else if(val[0].ToLower() == "now_date")
                                {
                                    //Ïò§ÎäòÎÇ†Ïßú
                                }
                            }
                        }
                    }
                    else if (i == 1)
                    {
                        for (int j = 0; j < vals.Length; j++)
                        {
                            string[] val = vals[j].Split('=');
                            if (val.Length == 2)
                            {
                                // Keys are matched as substrings for ranking, nick_name and chip,
                                // and exactly for rank_range. The ranking value fills both the
                                // index and the rank.
                                if (val[0].ToLower().Contains("ranking"))
                                {
                                    stMyInfo_Best .m_nIDX = int.Parse(val[1]);
                                    stMyInfo_Best.m_nRank = int.Parse(val[1]);
                                }
                                else if (val[0].ToLower() == "rank_range")
                                {
                                    // An empty rank_range leaves the rate at its default.
                                    // InvariantCulture makes '.' the decimal point on every
                                    // device.
                                    if (val[1].Length > 0)
                                    {
                                        stMyInfo_Best.m_fRankRate = float.Parse(val[1], CultureInfo.InvariantCulture);
                                    }
                                }
                                else if (val[0].ToLower().Contains("nick_name"))
                                {
                                    stMyInfo_Best.m_StrNick = val[1];
                                }
                                else if (val[0].ToLower().Contains("chip"))
                                {
                                    stMyInfo_Best.m_dcPoints = System.Convert.ToDecimal(val[1]);
                                }
                            }
                        }
                        // Î≥∏Ïù∏ Îû≠ÌÇπ Ï≤òÎ¶¨
                    }
					else
					{
                        csRankItem.st_Rank_Info info = new csRankItem.st_Rank_Info();
                        for (int j = 0; j < vals.Length; j++)
						{
							string[] val = vals[j].Split('=');
							if(val.Length == 2)
							{
								if(val[0].ToLower().Contains("ranking") )
								{
                                    info.m_nIDX = int.Parse(val[1]);
									info.m_nRank = int.Parse(val[1]);
								}
								else if (val[0].ToLower()=="rank_range")
                                {
                                    if (val[1].Length > 0)
                                    {
                                        info.m_fRankRate = float.Parse(val[1], CultureInfo.InvariantCulture);
                                    }
                                }
								else if(val[0].ToLower().Contains("nick_name") )
								{
                                    info.m_StrNick = val[1];
								}
								else if(val[0].ToLower().Contains("chip") )
								{
                                    info.m_dcPoints = System.Convert.ToDecimal(val[1]);
								}
							}
						}                       
                        // A row is appended even when none of its keys match, and it then keeps
                        // default fields.
                        arr_data.Add(info);
					}
				}
			}

			// A page with no rows changes nothing on screen, so the same page number is sent next
			// time.
			if(arr_data.Count>0)
			{
				PAGE = nPage;
				AddMoreData(arr_data);
			}
		}
		m_bReqServ = false;
	}

	public void ReflashData()
	{
		PAGE=1;

        Transform objGroup_best = GameObject.Find("Rank").transform.FindChild("bg").FindChild("Group_Best");
        // The my-info row is filled from the static m_stMyInfo that ClearAndAdd set.
        objGroup_best.FindChild("MyInfo").FindChild("pf_Item").GetComponent<csRankItem_MyInfo>().SetRankInfo(m_stMyInfo);

		// ÏïÑÏù¥ÌÖúÎì§ ÏÇ≠Ï†ú.
        Transform _Offset = transform.FindChild("Offset");
        // Children are removed from last to first, because DestroyImmediate takes each one out at
        // once and shifts the indices of those after it.
        for (int count = _Offset.childCount - 1; count >= 0; --count)
		{
			GameObject.DestroyImmediate(_Offset.GetChild(count).gameObject);
		}

		// ÏïÑÏù¥ÌÖú ÏÉùÏÑ±.
		GameObject pfItem = (GameObject)Resources.Load("Rank/Prefabs/pf_Item");

		// Row i is placed at y = -71*i. For example, the fourth row (i = 3) sits at -213.
		for (int i = 0; i < m_ArrRanks.Count; i++)
		{
            csRankItem.st_Rank_Info info = (csRankItem.st_Rank_Info)m_ArrRanks[i];

			GameObject addObj = (GameObject)Instantiate(pfItem, Vector3.zero, Quaternion.identity);
			addObj.GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("Cam_Scroll_Rank_Best").GetComponent<UIDraggableCamera>();
			// Dragging with the scroll camera is switched on only when there are more than four
			// rows, the same test used for the Background collider below.
			addObj.GetComponent<UIDragCamera>().enabled = m_ArrRanks.Count > 4 ? true : false;

			addObj.transform.parent = _Offset;
			addObj.name = info.m_nIDX.ToString();
			addObj.transform.localPosition = new Vector3(0, -71 * i, 0);
			addObj.transform.localScale = new Vector3(1,1,1);

            addObj.GetComponent<csRankItem>().SetRankInfo(info);
		}
		GameObject.Find("Rank").transform.FindChild("bg").FindChild("Group_Best").FindChild("Total").FindChild("Background").GetComponent<BoxCollider>().enabled = m_ArrRanks.Count > 4 ? true : false;

        // Îçî Î≥¥Í∏∞ Î≤ÑÌäº ÏÉùÏÑ±.
        Object btmore = Resources.Load("Rank/Prefabs/pf_btmore");
        GameObject addBtmore = (GameObject)Instantiate(btmore, Vector3.zero, Quaternion.identity);
        addBtmore.GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("Cam_Scroll_Rank_Best").GetComponent<UIDraggableCamera>();
        addBtmore.GetComponent<UIDragCamera>().enabled = m_ArrRanks.Count >= 4 ? true : false;
		addBtmore.transform.parent = _Offset;
		addBtmore.name = "btmore_best";
		// The more button takes the slot after the last row. For example, with 10 rows it sits at
		// -710.
		addBtmore.transform.localPosition = new Vector3(0, -71 * m_ArrRanks.Count, 0);
		addBtmore.transform.localScale = new Vector3(1,1,1);

        // Placement of the scroll camera is left to a coroutine, which starts one frame later.
        StartCoroutine(Co_CamScrl_Reposition());
	}
	public void AddMoreData(ArrayList arr)
	{
        Transform _Offset = transform.FindChild("Offset");

		// Runs before the new rows are added, so they are counted in here.
		GameObject.Find("Rank").transform.FindChild("bg").FindChild("Group_Best").FindChild("Total").FindChild("Background").GetComponent<BoxCollider>().enabled = m_ArrRanks.Count+arr.Count>4 ? true:false;
		// ÏïÑÏù¥ÌÖú ÏÉùÏÑ±.
		GameObject pfItem = (GameObject)Resources.Load("Rank/Prefabs/pf_Item");
		// count is the cached row count before appending, so the new rows continue the 71-unit
		// spacing. For example, with 10 cached rows the first new row goes to -710.
		int count = m_ArrRanks.Count;

		for (int i = 0; i < arr.Count; i++)
		{
            csRankItem.st_Rank_Info info = (csRankItem.st_Rank_Info)arr[i];

			GameObject addObj = (GameObject)Instantiate(pfItem, Vector3.zero, Quaternion.identity);
			addObj.GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("Cam_Scroll_Rank_Best").GetComponent<UIDraggableCamera>();

			addObj.transform.parent = _Offset;
			addObj.name = info.m_nIDX.ToString();
			addObj.transform.localPosition = new Vector3(0, -71 * (count + i), 0);
			addObj.transform.localScale = new Vector3(1,1,1);

            addObj.GetComponent<csRankItem>().SetRankInfo(info);

            // Each row is added to the shared cache as it is built, so m_ArrRanks.Count below
            // already includes the whole new page.
            m_ArrRanks.Add(info);
		}

		// The old more button is removed and a new one is made at the new end of the list. It
		// keeps the name "btmore_best", which is the name FindChild looks up here.
		Transform btmore = _Offset.FindChild("btmore_best");
		if(btmore != null)
			GameObject.DestroyImmediate(btmore.gameObject);


		// Îçî Î≥¥Í∏∞ Î≤ÑÌäº ÏÉùÏÑ±.
		Object res_btmore = Resources.Load("Rank/Prefabs/pf_btmore");
		GameObject addBtmore = (GameObject)Instantiate(res_btmore, Vector3.zero, Quaternion.identity);
		addBtmore.GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("Cam_Scroll_Rank_Best").GetComponent<UIDraggableCamera>();
		addBtmore.transform.parent = _Offset;
		addBtmore.name = "btmore_best";
		addBtmore.transform.localPosition = new Vector3(0, -71 * m_ArrRanks.Count, 0);
		addBtmore.transform.localScale = new Vector3(1,1,1);
	}

	/****************************************
	* Ïä§ÌÅ¨Î°§ 3Î∞î Ï†úÏûë ÏôÑÎ£å ÌõÑ Î¶¨Ìè¨ÏßÄÏÖò Ìï®*/
	public void RemoveAllItems()
	{
		// The shared cache is cleared along with the row objects, so a later ReflashData builds
		// only the more button. PAGE is left as it is.
		m_ArrRanks.Clear();

        Transform _Offset = transform.FindChild("Offset");
        for (int count = _Offset.childCount - 1; count >= 0; --count)
		{
			GameObject.DestroyImmediate(_Offset.GetChild(count).gameObject);
			
		}
	}
	IEnumerator Co_CamScrl_Reposition()
	{
		// Waiting one frame lets the rows and the more button built in ReflashData settle before
		// the camera is moved.
		yield return null;
		
		GameObject objCam = GameObject.Find("Cam_Scroll_Rank_Best");
		if(objCam != null)
		{
			// Runs at most three passes. Each pass resets the camera, waits for any spring motion
			// to end and then checks the result.
			for(int i = 0; i<3;++i)
			{
				// 1. Í∂åÍ≥ÑÎåÄÏùëÌïòÍ∏∞ ÏúÑÌï¥ FullSize Ï°∞Ï†ïÌï¥Ï£ºÍ≥†,
				float fYGap = objCam.transform.localScale.y;
				// The camera's local y is set to its own y scale, and fullSize is copied from the
				// source camera's orthographic size.
				objCam.transform.localPosition = new Vector3(objCam.transform.localPosition.x, fYGap, 0);
				objCam.GetComponent<UIViewportEx>().fullSize = objCam.GetComponent<UIViewportEx>().sourceCamera.orthographicSize;

				// 2. Ïä§ÌÅ¨Î°§ Ï°∞Ï†ïÌï¥Ï§ÄÎã§.
				if(objCam.GetComponent<SpringPosition>() != null )	while(objCam.GetComponent<SpringPosition>().enabled) yield return null;

				yield return new WaitForSeconds(0.3f);

				// The loop ends early once the camera's y is within three times the y scale.
				// Otherwise the reset is tried again.
				if(Mathf.Abs(objCam.transform.localPosition.y) < Mathf.Abs(fYGap*3))
					break;
			}
		}
	}
	/****************************************/

	public static void ClearAndAdd(ArrayList ArrRankInfo, csRankItem.st_Rank_Info stMyInfo)
	{
		// The elements are copied into the cache, so later changes to the caller's list do not
		// reach it.
		m_ArrRanks.Clear();
		for(int i = 0; i < ArrRankInfo.Count; ++i)
		{
			m_ArrRanks.Add(ArrRankInfo[i]);
		}

		m_stMyInfo.m_nIDX = stMyInfo.m_nIDX;
		m_stMyInfo.m_dcPoints = stMyInfo.m_dcPoints;
		m_stMyInfo.m_nRank = stMyInfo.m_nRank;
        // The nickname comes from the player's own inventory data, not from stMyInfo.
        m_stMyInfo.m_StrNick = csMyInvenData.MYINFO.NICK;
		m_stMyInfo.m_fRankRate = stMyInfo.m_fRankRate;
	}
}
