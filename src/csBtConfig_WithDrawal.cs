/*
 * Shows an account-withdrawal confirmation popup when this button is pressed, and handles the
 * popup's close and OK buttons. OK sets m_bReqServ, starts Co_ReqServ and sends the member-delete
 * request. The coroutine polls csWWWiki until a reply arrives, quits the application on S_OK and
 * then hides the popup. While the flag is set, every popup button click is ignored.
 */
using UnityEngine;
using System.Collections;

public class csBtConfig_WithDrawal : MonoBehaviour 
{
	Transform m_ObjInPopupWithDrawal;
	bool m_bReqServ;
	protected bool m_bScaleAni;
	// Start
	void Start()
	{
		// GameObject.Find only returns active objects, so the popup must be active in the scene
		// when Start runs; it is found first and hidden right after.
		m_ObjInPopupWithDrawal = GameObject.Find("in_popup_WithDrawal").transform;		
		m_ObjInPopupWithDrawal.gameObject.SetActive(false);
	}

	void OnPress(bool isPressed)
	{
		if(isPressed == true)
		{
			PopupScaleUp(m_ObjInPopupWithDrawal);
		}
	}


	// Inner Popup Button Click
	public void InPopupButtonClick(string name)
	{
		// Blocks every popup click, close included, while a delete request waits for its reply, so
		// only one request is in flight at a time.
		if(m_bReqServ == true)
			return;

		if(name == "bt_close")
		{
			// Exit
			PopupScaleDown(m_ObjInPopupWithDrawal);
		}
		else if(name == "bt_ok")
		{
			m_bReqServ = true;
			// StartCoroutine runs Co_ReqServ up to its first yield before the request on the next
			// line is sent.
			StartCoroutine(Co_ReqServ());
			csLoginManager.ReqServ_MemberDelete(csMyInvenData.MYINFO.ID, csMyInvenData.MYINFO.USER_TOKEN);			
		}		
	}

	IEnumerator Co_ReqServ()
	{
		// Waiting one frame makes the RECV polling start only after ReqServ_MemberDelete has been
		// called.
		yield return null;
		while(csWWWiki.RECV == false) yield return null;

		m_bReqServ = false;
		if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			Application.Quit();
		}			

		// Reached on any reply code, so a failed deletion just closes the popup and lets the
		// buttons work again.
		PopupScaleDown(m_ObjInPopupWithDrawal);
	}

	// Popup Scale Up
	protected void PopupScaleUp(Transform objBG)
	{
		objBG.gameObject.SetActive(true);
		// Reset to 1 so each opening bounces from the same size.
		objBG.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		StartCoroutine(Co_ScaleUp(objBG));
	}

	/// <summary>
	/// Grows the popup past 1.1 and shrinks it back to 1, with a step of deltaTime × 5. At 60 fps
	/// that is about 0.083 per frame: 1.083, then 1.167 (past 1.1, so it turns), then 1.083, then
	/// about 1.0, where it is clamped to exactly 1. The overshoot therefore depends on the frame
	/// rate.
	/// </summary>
	IEnumerator Co_ScaleUp(Transform objBG)
	{
		bool bGrowing = true;
		float fSpeed = 5.0f;

		while(true)
		{
			float fDelta = Time.deltaTime * fSpeed;
			Vector3 vStep = new Vector3(fDelta, fDelta, fDelta);

			if(bGrowing == true)
			{
				objBG.localScale += vStep;
				if(objBG.localScale.x >= 1.1f)
					bGrowing = false;
			}
			else
			{
				objBG.localScale -= vStep;
				if(objBG.localScale.x <= 1.0f)
				{
					objBG.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					break;
				}
			}
			yield return null;
		}

		m_bScaleAni = false;
	}

	// Popup Scale Down
	protected void PopupScaleDown(Transform objBG)
	{
		// Hides the popup at once, with no animation.
		objBG.gameObject.SetActive(false);
	}

	IEnumerator Co_ScaleDown(Transform objBG)
	{
		Transform objInner = objBG.FindChild("bg");
		objInner.gameObject.SetActive(true);

		float fSpeed = 5.0f;
		while(true)
		{
			float fDelta = Time.deltaTime * fSpeed;
			objInner.localScale -= new Vector3(fDelta, fDelta, fDelta);
			if(objInner.localScale.x <= 0.4f)
			{
				objInner.localScale = new Vector3(0.0f, 0.0f, 0.0f);
				break;
			}
			yield return null;
		}

		objInner.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		m_bScaleAni = false;
		objBG.gameObject.SetActive(false);
	}
}
