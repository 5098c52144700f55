/*
 * Static tip table loaded from the Resources text asset Language/linetip, with one
 * ID|Korean|English entry per line. LoadFile has to run before GetText, which picks Korean or
 * English by csOption.LANGUAGE and returns an empty string for an unknown ID. GetTipTotalCount
 * reports how many tips were loaded.
 */
using UnityEngine;
using System.Collections;

public class csLineTipMng : MonoBehaviour
{
	private static Hashtable m_htTipData = new Hashtable();

	private static csLineTipMng g_Instance = null;
	public static csLineTipMng Instance()
	{
		if (g_Instance == null)
		{
			g_Instance = FindObjectOfType(typeof(csLineTipMng)) as csLineTipMng;
			if(g_Instance == null)
			{
				GameObject rScriptCtrl = new GameObject ("csLineTipMng");
				g_Instance = rScriptCtrl.AddComponent(typeof(csLineTipMng)) as csLineTipMng;
			}
		}
		
		return g_Instance;
	}
	
	
	public static bool LoadFile()
	{
		// Clearing first makes a reload replace the table instead of merging into it.
		m_htTipData.Clear();
		
		TextAsset text = (TextAsset)Resources.Load("Language/linetip", typeof(TextAsset));
		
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
			
			// Lines without exactly three fields are skipped and so are not counted by
			// GetTipTotalCount; a repeated ID throws in Hashtable.Add.
			if(split.Length == 3)
			{
				st_Tip stTip = new st_Tip(split[0], split[1], split[2]);
				m_htTipData.Add(split[0], stTip);
			}
		}
		
		return true;
	}
	
	public static string GetText(string StrID)
	{
		if(m_htTipData.ContainsKey(StrID) == true)
		{
			return (csOption.LANGUAGE == csFlagDef.en_LANG_KIND.KOR) ? 
				((st_Tip)m_htTipData[StrID]).GetKor() : 
				((st_Tip)m_htTipData[StrID]).GetEng();
		}
		
		return string.Empty;
	}
	
	public static int GetTipTotalCount()
	{
		return m_htTipData.Count;
	}
	
	private struct st_Tip
	{
		private string m_StrID;
		private string m_StrKor;
		private string m_StrEng;
		
		public st_Tip(string StrID, string StrKor, string StrEng)
		{
			m_StrID = StrID;
			m_StrKor = StrKor;
			m_StrEng = StrEng;
		}
		
		public string GetKor()
		{
			// A literal backslash-n in the text becomes a real line break.
			return m_StrKor.Replace("\\n", "\n");
		}
		
		public string GetEng()
		{
			return m_StrEng.Replace("\\n", "\n");
		}
	}
}
