/*
 * Shows the free roulette count as x plus the number; OnEnable's -1 forces a rewrite.
 */
using UnityEngine;

public class csTextFreeRouletteCnt : MonoBehaviour
{
	int m_nCnt = -1;


	void OnEnable()
	{
		// 다시 갱신
		m_nCnt = -1;
	}

	void Update()
	{
		if( m_nCnt != csMyInvenData.FreeRouletteCnt )
		{
			m_nCnt = csMyInvenData.FreeRouletteCnt;
			GetComponent<UILabel>().text = "x" + m_nCnt;
		}
	}
}
