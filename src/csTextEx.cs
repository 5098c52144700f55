/*
 * Localized label that can fill {n} placeholders with arguments queued before the object is
 * enabled. The text is only built in OnEnable, and ClearText empties the argument list on disable.
 * Arguments must therefore be added again before each re-enable.
 */
using UnityEngine;
using System.Collections;

public class csTextEx : csText
{
	/// <summary>
	/// Arguments are used in insertion order as {0}, {1} and so on.
	/// </summary>
	protected System.Collections.ArrayList	m_ArrArgs = new System.Collections.ArrayList();

	// 기본 인자에 1개 이상 추가하기
	public void AddArgs(string arg)
	{
		m_ArrArgs.Add(arg);
	}

	// 기본 인자에 1개 이상 추가하기. Array String
	public void AddArgs(System.Collections.ArrayList arr_args)
	{
		// Appends each element, so the list passed in is not kept.
		for(int i = 0; i < arr_args.Count; i++)
			m_ArrArgs.Add(arr_args[i]);
	}

	// List를 Clear하고 인자 설정.
	public void Clear_AddArgs(string arg)
	{
		m_ArrArgs.Clear();
		m_ArrArgs.Add(arg);
	}

	public void Clear_AddArgs(System.Collections.ArrayList arr_args)
	{
		m_ArrArgs.Clear();
		for(int i = 0; i < arr_args.Count; i++)
			m_ArrArgs.Add(arr_args[i]);
	}

	// Overrieded
	protected override void SetText()
	{
		string strText = csLanguageMng.GetText(gameObject.name);

		// Counts placeholders by '{': "Win {0} of {1}" splits into 3 parts, giving 2.
		int nCount = strText.Split('{').Length - 1;

		if(nCount > 0 && m_ArrArgs.Count > 0)
		{
			// When the counts differ, the label is left unchanged, which is empty after a
			// ClearText.
			if(nCount == m_ArrArgs.Count)
			{
				GetComponent<UILabel>().text = string.Format(strText, m_ArrArgs.ToArray());
			}			
		}
		else
		{
			// Taken when the text has no '{' or no arguments were given, so the raw text is shown.
			GetComponent<UILabel>().text = strText;
		}
	}	

	protected override void ClearText()
	{
		m_ArrArgs.Clear();
		GetComponent<UILabel>().text = string.Empty;
	}	
}
