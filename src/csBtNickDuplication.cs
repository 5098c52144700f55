/*
 * Checks whether the nickname in the sibling "nick_bg" input is free and reports the result
 * through the sibling "txt_alarm" label. A click, or a call from csBtSignUp, first validates
 * length and characters locally, then sends a request and polls the shared csWWWiki receive flags.
 * m_bCheckNickDup spans the whole check, while m_bReqServ covers only the server wait. A nickname
 * the server accepts is kept in NICK_DUPLICATION.
 */
using UnityEngine;
using System.Collections;

public class csBtNickDuplication : csButtonBase {
	
	private UIInput			m_ComInput;
	private UILabel			m_ComLabel;

	private csLoginManager	m_ComMng;
	private bool			m_bReqServ;

	private bool			m_bCheckNickDup;

	/// <summary>
	/// Last nickname the server reported as free; csBtSignUp compares the input to it, so it stays
	/// empty until a check succeeds.
	/// </summary>
	private string			m_StrNickDuplication = string.Empty;
	public string			NICK_DUPLICATION{get{return m_StrNickDuplication;}}

	private string			m_StrReqNick = string.Empty;
	private string			m_PrevStr;

	// Use this for initialization
	void Start () {

		base.Start();
		m_StrNickDuplication = string.Empty;

		m_ComInput = transform.parent.FindChild ("nick_bg").GetComponent<UIInput> ();
		m_ComLabel = transform.parent.FindChild ("txt_alarm").GetComponent<UILabel> ();

		m_ComMng = FindObjectOfType<csLoginManager> ();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick()
	{
		base.OnClick();
		CheckNickDuplication();
	}

	public bool	CHECK_NICK {get{return m_bCheckNickDup;}}
	public void CheckNickDuplication()
	{
		if(m_bReqServ) return;

		if(m_bCheckNickDup) return;
		m_bCheckNickDup = true;

		StartCoroutine(Co_CheckNickDuplication());
	}

	// 닉중복 체크 버튼
	IEnumerator		Co_CheckNickDuplication()
	{
		if(m_ComInput.value.Length < 2)
		{
			m_ComLabel.text = csLanguageMng.GetText("T_176");
		}
		else if(HaveSpecialCharacters(m_ComInput.value))
		{
			m_ComLabel.text = csLanguageMng.GetText("T_177");
		}
		else
		{

			//	닉 중복체크 서버 통신
			m_bReqServ = true;
			m_StrReqNick = m_ComInput.value;
			csLoginManager.ReqServ_NickDuplication(csLoginManager.LOGIN_ID, csLoginManager.DEVICE_ID, m_StrReqNick);
			StartCoroutine (Co_ReqServ());

			
			// Holds CHECK_NICK true until Co_ReqServ clears m_bReqServ; the local rejections skip
			// this wait and clear the flag before CheckNickDuplication returns.
			while(m_bReqServ)
			{
				yield return null;
			}
		}

		m_bCheckNickDup = false;
	}

	IEnumerator		Co_ReqServ()
	{	
		yield return null;

		while(csWWWiki.RECV == false)
		{
			yield return null;
		}
		
		if(csWWWiki.RECV_CODE == csFlagDef.NET_RECV_CODE.S_OK)
		{
			// 가입되어 있는 닉 인지 확인
			string [] rets = csWWWiki.RECV_VAL.Split(new char[]{'|'});

			bool bHave_NICK = false;
			for(int i=0; i<rets.Length; i++)
			{
				string []	val = rets[i].Split(new char[]{'='});
				// The reply is "|"-separated key=value pairs; the first key containing nick_name
				// decides, and a value containing "0" means free, e.g. "nick_name=0".
				if(val[0].ToLower().Contains("nick_name"))
				{
					if(val[1].ToLower().Contains("0"))
					{
						bHave_NICK = false;
					}
					else
					{
						bHave_NICK = true;
					}
					break;
				}
			}

			if(bHave_NICK == false)
			{
				m_StrNickDuplication = m_StrReqNick;
				m_ComLabel.text = csLanguageMng.GetText("T_166");
			}
			else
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

	/// <summary>
	/// Strips each listed character and compares lengths, so any removal counts as a hit: "ab_c"
	/// becomes "abc" and returns true. Characters not in the list pass.
	/// </summary>
	public bool HaveSpecialCharacters(string str) {
		
		if(str.Length == 0)
		{
			return false;
		}

		string		strOrigin = str;
		
		string [] arrReplace = new string[]{" ","`", "-", ".", "?", "/", "~", "!", "@", "#", "$", "%", "^", "&", "*", "(", ")", "_", "+", "=", "|", "\\",
			"}", "]", "{", "[", "\"", "'", ":", ";", "<", ",", ">", ".", "?", "/", "\n", "\r", "\r\n"};
		
		for(int i=0; i<arrReplace.Length; i++)
		{
			str = str.Replace(arrReplace[i], string.Empty);
		}
		
		if (strOrigin.Length != str.Length) 
		{
			return true;
		}
		return false;
	}
}
