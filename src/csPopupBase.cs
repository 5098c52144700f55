/*
 * Drives a popup whose visible content lives under a child named "bg": Start calls Init, which
 * finds and hides it. ShowPopup and ShowPopupEx activate bg and remember a receiver, and
 * ClosePopup and ClosePopupEx hide bg and send the receiver "PopupRcv". The Ex variants can
 * animate bg's scale with coroutines, and m_bScaleAni is true while one runs. Subclasses handle
 * input through ClickButton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class csPopupBase : MonoBehaviour
{
	protected bool m_bOpen;
	public bool IsOpen 
	{
		get
		{
			return m_bOpen;
		}
	}
	
	protected Transform m_Obj_bg;
	protected GameObject m_ObjRcv;

	protected void Start()
	{
		Init ();	
	}
	
	//-------------------------------------------------
	public virtual void Init()
	{
		m_bOpen = false;
		
		// Init needs a direct child named "bg", since every show, close and animation path uses
		// m_Obj_bg.
		m_Obj_bg = transform.FindChild ("bg");
		m_Obj_bg.gameObject.SetActive (false);
	}
	
	//-------------------------------------------------
	public virtual void ShowPopup(GameObject objRcv)
	{
		m_bOpen = true;
		m_ObjRcv = objRcv;
		m_bScaleAni = false;
		
		m_Obj_bg.gameObject.SetActive (true);
		m_Obj_bg.localScale = new Vector3 (1, 1, 1);
	}
		
	public virtual void ClosePopup()
	{
		m_bOpen = false;
			
		// The receiver is notified while bg is still active, before it is hidden.
		SendRcvData ();

		m_Obj_bg.gameObject.SetActive (false);
		m_Obj_bg.localScale = new Vector3 (1, 1, 1);
		m_bScaleAni = false;
	}	
	
	//-------------------------------------------------
	public virtual void ShowPopupEx(GameObject objRcv, bool bScaleAni)
	{
		m_bOpen = true;
		m_ObjRcv = objRcv;
		m_bScaleAni = false;
		
		m_Obj_bg.gameObject.SetActive (true);
		m_Obj_bg.localScale = new Vector3 (1, 1, 1);
		if (bScaleAni) PopupScaleUp (m_Obj_bg);
	}
		
	public virtual void ClosePopupEx(bool bScaleAni)
	{
		m_bOpen = false;
			
		SendRcvData ();

		m_Obj_bg.gameObject.SetActive (false);
		m_Obj_bg.localScale = new Vector3 (1, 1, 1);
		m_bScaleAni = false;
		// bg was just hidden, but Co_ScaleDown reactivates it before its first yield, shrinks it,
		// then hides it again.
		if (bScaleAni) PopupScaleDown (m_Obj_bg);
	}
	
	//-------------------------------------------------
	public virtual void SendRcvData()
	{
		if (m_ObjRcv) {
			// SendMessage calls a method named PopupRcv on the receiver's components.
			m_ObjRcv.SendMessage ("PopupRcv");
		}
	}
	
	//-------------------------------------------------
	public abstract void ClickButton(string btname);
	
	//-------------------------------------------------	
	protected bool m_bScaleAni;
	
	protected void PopupScaleUp(Transform objBG)
	{
		m_bScaleAni = true;
		
		objBG.gameObject.SetActive (true);
		
		objBG.localScale = new Vector3 (0.4f, 0.4f, 0.4f);
		StartCoroutine (Co_ScaleUp (objBG));
	}
	
	private IEnumerator Co_ScaleUp(Transform objBG)
	{
		bool bScaleUp = true;
		// At 5 units per second, growing from 0.4 to 1.1 takes about 0.14 s and settling back to
		// 1.0 about 0.02 s.
		float fSpeed = 5.0f;
		
		while(true)
		{
			float fTime = Time.deltaTime;
			
			if(bScaleUp)
			{				
				objBG.localScale += new Vector3 (fSpeed*fTime, fSpeed*fTime, fSpeed*fTime);
				
				// Overshooting to 1.1 and easing back to 1.0 gives a bounce.
				if(objBG.localScale.x >= 1.1f)
					bScaleUp = false;
			}
			else
			{
				objBG.localScale -= new Vector3 (fSpeed*fTime, fSpeed*fTime, fSpeed*fTime);
				
				if(objBG.localScale.x <= 1.0f)
				{
					objBG.localScale = new Vector3 (1, 1, 1);
					break;
				}
				
			}
			
			yield return null;
		}
		
		m_bScaleAni = false;
	}
	
	//-------------------------------------------------
	protected void PopupScaleDown(Transform objBG)
	{
		m_bScaleAni = true;
		
		StartCoroutine (Co_ScaleDown (objBG));
	}
	
	private IEnumerator Co_ScaleDown(Transform objBG)
	{
		objBG.gameObject.SetActive (true);
		
		float fSpeed = 5.0f;
		
		while(true)
		{
			float fTime = Time.deltaTime;
			objBG.localScale -= new Vector3 (fSpeed*fTime, fSpeed*fTime, fSpeed*fTime);
			
			if(objBG.localScale.x <= 0.4f)
			{
				objBG.localScale = new Vector3 (0, 0, 0);
				break;
			}
			
			yield return null;
		}
		
		objBG.gameObject.SetActive (false);
		// Restoring scale 1 after hiding lets a later ShowPopup start at full size.
		objBG.localScale = new Vector3 (1, 1, 1);
		
		m_bScaleAni = false;
	}
}
