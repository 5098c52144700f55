using UnityEngine;
using System.Collections;

/// <summary>
/// cs group dealer have.
/// 딜러 목록 보유 그룹 제어
/// </summary>
public class csGroupDealerHave : MonoBehaviour {
	
    private ArrayList m_ArrDealers;

	/// <summary>
	/// Start this instance.
	/// 준비된 딜러 보유 프리팹을 딜러 보유시 에만 출력하도록 로직
	/// </summary>
	void Start()
    {        
        // Builds one item per owned dealer; an empty list creates no items.
        m_ArrDealers = csMyInvenData.MYDEALER_INFO.GetHaveDealers();
        Transform objOffSet = transform.FindChild("Offset");
        // 딜러 목록 개수만큼 +++++ 
        // 딜러 보유 프리팹 개수만큼 for문 반복
        Object prefDealer = Resources.Load("DealerChange/Prefabs/pf_ItemDealer");
        for(int i=0; i<m_ArrDealers.Count; ++i)
        {
            csMyInvenData.csDealerData data = (csMyInvenData.csDealerData)m_ArrDealers[i];

            GameObject objInst = (GameObject)Instantiate(prefDealer, Vector3.zero, Quaternion.identity);
            // The scroll camera is found by name; if Cam_Scroll_HAVE is missing this throws.
            objInst.GetComponent<UIDragCamera>().draggableCamera = GameObject.Find("Cam_Scroll_HAVE").GetComponent<UIDraggableCamera>();
            // Drag is turned on only when more than one item exists, so a single item cannot be
            // dragged.
            objInst.GetComponent<UIDragCamera>().enabled = m_ArrDealers.Count > 1 ? true : false;

            objInst.transform.parent = objOffSet;
            objInst.transform.name = "Item_" + data.IDX;
            // Items stack downward 305 units apart, e.g. the third item sits at y = -610.
            objInst.transform.localPosition = new Vector3(0, -(305 * i), 0);
            objInst.transform.localScale = new Vector3(1f, 1f, 1f);
        }        
        
        // 카메라 다시셋팅
        StartCoroutine(Co_CamScrl_Reposition());
    }
    /// <summary>
    /// Cos the cam scrl_ reposition.
    /// 딜러 목록 갱신에 따른 카메라 재설정
    /// </summary>
    /// <returns>The cam scrl_ reposition.</returns>
    IEnumerator Co_CamScrl_Reposition()
    {
        // Waits a frame so the new items and the scale are in place before the camera is adjusted.
        yield return null;
        GameObject cam = GameObject.Find("Cam_Scroll_HAVE");
        // Camera y is multiplied by this group's y scale so the view lines up with the scaled
        // list.
        cam.transform.localPosition = new Vector3(cam.transform.localPosition.x, cam.transform.localPosition.y * transform.localScale.y, 0);
        cam.GetComponent<UIViewportEx>().fullSize = cam.GetComponent<UIViewportEx>().sourceCamera.orthographicSize;
    }
	
	// Update is called once per frame
	void Update ()
    {
        
	}
}
