using UnityEngine;

public class csRouletteStartText : MonoBehaviour
{


	// UNITY FUNCTION ////////////////////////////////////
	void Start()
	{
		UpdateCount();
	}

	/// <summary>
	/// Reads the count only in Start, so the text keeps its first value while this object lives.
	/// </summary>
	void UpdateCount()
	{
		if( csMyInvenData.FreeRouletteCnt > 0 )
		{	// Free 가 남아있을때의 표시
			GetComponent<UILabel>().text = csLanguageMng.GetText("T_45") + "(" + csMyInvenData.FreeRouletteCnt + ")";
		}
		else
		{	// Free 가 남아있지 않을때의 표시
			GetComponent<UILabel>().text = csLanguageMng.GetText("T_46");
		}
	}
}
