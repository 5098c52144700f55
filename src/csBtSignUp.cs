/*
 * Drives sign-up from the nickname popup. If the input already equals the nickname last confirmed
 * free by csBtNickDuplication, it sends the sign-up request at once. Otherwise it runs that
 * duplication check first, waits for it, and signs up only if the check confirmed the current
 * input. Replies are read from the shared csWWWiki receive state. On success it stores the
 * nickname in csLoginManager.LOGIN_NICK and forwards this button's click to the enclosing popup.
 */
using UnityEngine;
using System.Collections;

public class csBtSignUp : csButtonBase {
	
	private UIInput					m_ComInput;
	private UILabel					m_ComLabel;

	private csLoginManager			m_ComMng;
	private csBtNickDuplication		m_ComNickDup;

	private bool					m_bReqServ;
	private bool					m_bNickDupleAnSign;

	private string					m_StrReqNick;

	// Use this for initialization
	void Start () {

		base.Start();
		m_ComNickDup = FindObjectOfType<csBtNickDuplication>();

		m_ComInput = transform.parent.FindChild ("nick_bg").GetComponent<UIInput> ();
		m_ComLabel = transform.parent.FindChild ("txt_alarm").GetComponent<UILabel> ();

		m_ComMng = FindObjectOfType<csLoginManager> ();
	}
	
	void OnClick()
	{
		base.OnClick();
		
		if(m_bReqServ) return;
		if(m_bNickDupleAnSign) return;

		// 닉 중복체크를 먼저 진행했는지 체크
		if(m_ComInput.value.Length < 2)
		{
			m_ComNickDup.CheckNickDuplication();
		}
		else // 닉 체크 끝났는지 판단
		{
			// 닉 입력 확인
			if(m_ComInput.value.ToLower().CompareTo(m_ComNickDup.NICK_DUPLICATION.ToLower()) != 0)
			{
				m_bNickDupleAnSign = true;
				StartCoroutine(Co_CheckNickDupAnSignUp());
			}
			else
			{
				m_bReqServ = true;
				CheckSignUp();
			}
		}
	}

	IEnumerator		Co_CheckNickDupAnSignUp()
	{
		// 닉 중복확인
		m_ComNickDup.CheckNickDuplication();
		
		// 닉 중복체크 끝날때까지 대기
		while(m_ComNickDup.CHECK_NICK)
		{
			yield return null;
		}


		// 닉 입력 확인
		if(m_ComInput.value.Length >= 2 && m_ComInput.value.ToLower().CompareTo(m_ComNickDup.NICK_DUPLICATION.ToLower()) == 0)
		{
			m_bReqServ = true;
			CheckSignUp();
			
			while(m_bReqServ == false)
			{
				yield return null;
			}
		}
		m_bNickDupleAnSign = false;
		yield return null;
	}

	// ------------------------------------------------------------
	// 회원가입
	// ------------------------------------------------------------	
	private void	CheckSignUp()
	{
		m_StrReqNick = m_ComInput.value;
		StartCoroutine(Co_ReqServ_SignUp());
	}
	IEnumerator		Co_ReqServ_SignUp()
	{
		//회원가입 요청
		csLoginManager.ReqServ_SignUp(csLoginManager.LOGIN_ID, csLoginManager.DEVICE_ID, m_StrReqNick, csLoginManager.PHONE_NUM);
		while(csWWWiki.RECV == false)
		{
			yield return null;
		}
		
		if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			string [] rets = csWWWiki.RECV_VAL.Split(new char[]{'|'});
			
			bool bHave_NICK = false;
			bool bSignUp = false;
			
			for(int i=0; i<rets.Length; i++)
			{
				string []	val = rets[i].Split(new char[]{'='});
				
				// 닉중복 확인
				if(val[0].ToLower().Contains("n_name"))
				{
					if(val[1].ToLower().Contains("false"))
					{
						bHave_NICK = false;
					}
					else
					{
						bHave_NICK = true;
					}
					break;
				}

				if(val[0].ToLower().Contains("member_join"))
				{
					if(val[1].ToLower().Contains("true"))
					{
						bSignUp = true;
					}
				}
			}
			
			// 가입 성공
			if(bSignUp)
			{
				csLoginManager.LOGIN_NICK = m_StrReqNick;	
				
				csPopupBase		com;
				com = GetComponentInParent<csPopupBase>();
				if(com != null)
				{
					// SendMessage calls ClickButton with this button's name on the popup's object,
					// so the popup handles it as a click on this button.
					com.SendMessage("ClickButton", gameObject.name);
				}
			}
			else if(bHave_NICK)
			{
				m_ComLabel.text = csLanguageMng.GetText("T_168");
			}
		}
		else
		{
			GetComponentInParent<csPopupBase>().ClosePopup();
		}
		
		
		m_bReqServ = false;
	}
}
