/*
 * Records bet outcomes in play order as ints in a static list. Callers can read one entry by
 * index, count how often an outcome occurs, or copy the whole history into an int array; Clear
 * empties it.
 */
using UnityEngine;
using System.Collections;

public class csHistoryData 
{	
	static ArrayList m_ArrHistory = new ArrayList();

	public static void Add(csFlagDef.en_BAT_CHOICE arg)
	{
		m_ArrHistory.Add((int)arg);
	}
	
	public static csFlagDef.en_BAT_CHOICE Get(int idx)
	{
		// Any index at or past the end returns NONE instead of throwing.
		if(idx >= m_ArrHistory.Count)
			return csFlagDef.en_BAT_CHOICE.NONE;
		
		return (csFlagDef.en_BAT_CHOICE)((int)(m_ArrHistory[idx]));
	}

	public static int[] GetAll()
	{
		return (int[])m_ArrHistory.ToArray(typeof(int));
	}

	public static int GetTotalCount()
	{
		return m_ArrHistory.Count;
	}
	
	public static int GetChoiceCount(csFlagDef.en_BAT_CHOICE choice)
	{
		int cnt = 0;
		
		for(int i=0;i<m_ArrHistory.Count;++i)
		{
			if((int)choice == (int)m_ArrHistory[i])
				++cnt;
		}
		
		return cnt;
	}
	
	public static void Clear()
	{
		m_ArrHistory.Clear();
	}
}
