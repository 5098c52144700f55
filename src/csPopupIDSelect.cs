/*
 * Lists the IDs in csLoginManager.ARR_GOOGLE_ID for the user to pick. ShowPopup shows the hidden
 * "View_UI" tree and builds one row per ID, each with csIDSelItem so a click sets LOGIN_ID. The OK
 * button sends an existence request for the chosen ID and closes the popup when the reply arrives.
 * Closing destroys the rows and hides the tree again.
 */
using UnityEngine;
using System.Collections;

public class csPopupIDSelect : csPopupBase {

	private GameObject		m_ObjViewUI;
	private Transform		m_ObjOffset;
	private Transform		m_CamScroll;

	private bool			bReqServ;
	// Use this for initialization
	protected void Start () {
		base.Start ();
		
		m_ObjViewUI = GameObject.Find("View_UI");
		m_ObjOffset = m_ObjViewUI.transform.FindChild("Group_ID").FindChild("Offset");
		m_CamScroll = m_ObjViewUI.transform.FindChild("Cam_Scroll");
		m_ObjViewUI.SetActive(false);
	}
	
	public override void ShowPopup(GameObject objRcv)
	{
		base.ShowPopupEx(objRcv, false);

		AddUserID();
	}
	private void		AddUserID()
	{
		m_ObjViewUI.SetActive(true);
		
		UnityEngine.Object obj = Resources.Load("Login/Prefabs/pf_Item");
		
		for(int i=0; i<csLoginManager.ARR_GOOGLE_ID.Count; i++)
		{
			string		strID = (string)csLoginManager.ARR_GOOGLE_ID[i];

			GameObject _objInst = (GameObject)Instantiate(obj, Vector3.zero, Quaternion.identity);
			_objInst.name = strID;
			_objInst.transform.parent = m_ObjOffset;
			_objInst.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			// Rows stack downward 50 units apart, e.g. the third ID sits at y = -100.
			_objInst.transform.localPosition = new Vector3(0f, i * -50.0f, 0f);
			// Drag scrolling is turned on only for five or more IDs; with fewer rows there is no
			// draggable camera.
			_objInst.GetComponent<UIDragCamera>().draggableCamera = csLoginManager.ARR_GOOGLE_ID.Count < 5 
				? null				
				: m_CamScroll.GetComponent<UIDraggableCamera>();

			Transform	transText = _objInst.transform.FindChild("txt");
			transText.GetComponent<UILabel>().text = strID;
			_objInst.AddComponent<csIDSelItem>();
		}
	}
	
	public override void		ClosePopup()
	{
		base.ClosePopupEx(false);

		int nCnt = m_ObjOffset.childCount;
		// Destroyed back to front with DestroyImmediate, so each index stays valid as childCount
		// shrinks.
		for(int i=nCnt-1; i>= 0; i--)
		{
			DestroyImmediate(m_ObjOffset.GetChild(i).gameObject);
		}

		m_ObjViewUI.SetActive(false);
	}
	
	public override void		ClickButton(string btname)
	{
		if(btname.Contains("bt_ok"))
		{
			if(bReqServ) return;

			bReqServ = true;
			StartCoroutine(Co_CheckExistID());
		}
	}

	IEnumerator		Co_CheckExistID()
	{
		csLoginManager.ReqServ_ExistID(csLoginManager.LOGIN_ID, csLoginManager.DEVICE_ID, string.Empty);

		while(csWWWiki.RECV == false)
		{
			yield return null;
		}
		
		bReqServ = false;
		ClosePopup();
	}
}
