/*
 * Static string table loaded from the Resources text asset Language/lang, with one
 * ID|Korean|English entry per line. LoadFile has to run before GetText, which returns the Korean
 * or English text by csOption.LANGUAGE, or an empty string for an unknown ID. Instance finds an
 * existing component or adds one to a new GameObject.
 */
using UnityEngine;
using System.Collections;

public class csLanguageMng : MonoBehaviour
{
	private static Hashtable m_htLanData = new Hashtable();

	private static csLanguageMng g_Instance = null;
	public static csLanguageMng Instance()
	{
		if (g_Instance == null)
		{
			g_Instance = FindObjectOfType(typeof(csLanguageMng)) as csLanguageMng;
			if(g_Instance == null)
			{
				GameObject rScriptCtrl = new GameObject ("csLanguageMng");
				g_Instance = rScriptCtrl.AddComponent(typeof(csLanguageMng)) as csLanguageMng;
			}
		}
		
		return g_Instance;
	}

	
	public static bool LoadFile()
	{
		m_htLanData.Clear();

		TextAsset text = (TextAsset)Resources.Load("Language/lang", typeof(TextAsset));

		if(text == null)
		{
			return false;
		}
		
		string[] lines = text.text.Split('\n');
		
		if(lines.Length == 0)
		{
			return false;
		}

		for(int i = 0; i < lines.Length; i++)
		{
			string[] split = lines[i].Split('|');

			// Lines without exactly three fields are skipped; Hashtable.Add throws on a repeated
			// ID.
			if(split.Length == 3)
			{
				st_Lan stLan = new st_Lan(split[0], split[1], split[2]);
				m_htLanData.Add(split[0], stLan);
			}
		}

		return true;
	}

	public static string GetText(string StrID)
	{
		if(m_htLanData.ContainsKey(StrID) == true)
		{
			return (csOption.LANGUAGE == csFlagDef.en_LANG_KIND.KOR) ? 
				 ((st_Lan)m_htLanData[StrID]).GetKor() : 
				 ((st_Lan)m_htLanData[StrID]).GetEng();
		}

		return string.Empty;
	}

	private struct st_Lan
	{
		private string m_StrID;
		private string m_StrKor;
		private string m_StrEng;
		
		public st_Lan(string StrID, string StrKor, string StrEng)
		{
			m_StrID = StrID;
			m_StrKor = StrKor;
			m_StrEng = StrEng;
		}

		public string GetKor()
		{
			// A literal backslash-n in the file becomes a real line break.
			return m_StrKor.Replace("\\n", "\n");
		}

		public string GetEng()
		{
			return m_StrEng.Replace("\\n", "\n");
		}
	}
}
