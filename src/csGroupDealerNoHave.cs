/*
 * Builds the scrollable list of dealers the player does not own. Each dealer gets one
 * pf_ItemDealer instance, named "Item_<IDX>" so the scripts on it can parse their index, and the
 * instances are stacked downward under "Offset". One frame later a coroutine rescales the scroll
 * camera's position to the group's scale.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// 딜러체인지 미보유 그룹
/// </summary>
public class csGroupDealerNoHave : MonoBehaviour {
	
    private ArrayList m_ArrDealers;

    // Use this for initialization
    void Start()
    {        
        m_ArrDealers = csMyInvenData.MYDEALER_INFO.GetNoHaveDealers();
        Transform objOffSet = transform.FindChild("Offset");

        // 딜러 목록 개수만큼 +++++
        // 딜러 보유 프리팹 개수만큼 for문 반복
        UnityEngine.Object prefDealer = Resources.Load("DealerChange/Prefabs/pf_ItemDealer");
        for(int i=0; i<m_ArrDealers.Count; ++i)
        {
            csMyInvenData.csDealerData data = (csMyInvenData.csDealerData)m_ArrDealers[i];

            GameObject objInst = (GameObject)Instantiate(prefDealer, Vector3.zero, Quaternion.identity);
            objInst.GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("Cam_Scroll_NO_HAVE").GetComponent<UIDraggableCamera>();
            // With a single item, dragging is disabled so the list cannot scroll.
            objInst.GetComponent<UIDragCamera>().enabled = m_ArrDealers.Count > 1 ? true : false;

            objInst.transform.parent = objOffSet;
            objInst.transform.name = "Item_" + data.IDX;
            // Items sit 305 units apart, so i = 2 gives y = -610.
            objInst.transform.localPosition = new Vector3(0, -(305 * i), 0);
            objInst.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        
        // 카메라 다시셋팅
        StartCoroutine(Co_CamScrl_Reposition());
    }
    
	IEnumerator Co_CamScrl_Reposition()
	{
		yield return null;

		GameObject cam = GameObject.Find("Cam_Scroll_NO_HAVE");
		// The camera's y is multiplied by the group's y scale and z is reset; for example, y -100
		// at scale 0.5 becomes -50.
		cam.transform.localPosition = new Vector3(cam.transform.localPosition.x, cam.transform.localPosition.y * transform.localScale.y, 0);
		cam.GetComponent<UIViewportEx>().fullSize = cam.GetComponent<UIViewportEx>().sourceCamera.orthographicSize;
	}

	public void OnClickPurchase(int nIDX)
	{
	}
}
