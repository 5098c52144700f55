/*
 * Shows the bet-result history as sprites on this object's children. The display is rebuilt in
 * Start and again whenever csHistoryData's total count changes. Each rebuild hides every child,
 * then gives each shown result a sprite name ending in P, B or T for its choice.
 */
using UnityEngine;

public class csMiniHistoryManager : MonoBehaviour
{
    /// <summary>
    /// Children are grouped into columns of three. When the results don't all fit, this count is
    /// used so the newest result ends a full column.
    /// </summary>
    private int nRow = 3; 
    /// <summary>
    /// Starts at -1 so the first Update sees a change and rebuilds once more after Start.
    /// </summary>
    private int nTotalCnt = -1;

	//*&&&&&&&&&&&&&&&&&&&&&*** 기본제어함수 ***&&&&&&&&&&&&&&&&&&&&&
	//*-----------------------------------------------------------------------
	void Start ()
    {
        UpdateHistory();
	}

    void Update()
    {
        if (nTotalCnt != csHistoryData.GetTotalCount())
        {
            nTotalCnt = csHistoryData.GetTotalCount();
            UpdateHistory();
        }
    }

    //*&&&&&&&&&&&&&&&&&&&&&*** 커스텀 함수 ***&&&&&&&&&&&&&&&&&&&&&&&
    //*-----------------------------------------------------------------------
    void DisableAllObjects()
    {
        for(int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    void UpdateHistory()
    {
        DisableAllObjects();
        int[] arrayChoice = csHistoryData.GetAll();
        int nChildCount = transform.childCount;

        // When every result fits, result i goes to child i, oldest first, and the children past
        // the last result stay hidden.
        if(nChildCount >= arrayChoice.Length)
        {
            for(int i = 0; i < arrayChoice.Length ; ++i)
            {
                transform.GetChild(i).gameObject.SetActive(true);
                transform.GetChild(i).GetComponent<UISprite>().spriteName ="Baccarat_GameUI_History_" + ToString_enBatChoice((csFlagDef.en_BAT_CHOICE)arrayChoice[i]);
            }
        }
        else
        {
            // Too many results: children from nStart-1 down to 0 show the newest first. E.g. 30
            // children, 40 results: 40 % 3 = 1, nStart = 28, children 27..0 show results 39..12;
            // 39 results fill all 30.
            int nStart = nChildCount - ( nRow - arrayChoice.Length % nRow ) % nRow;
            int nShownCnt = 0;
            for(int i=nStart-1; i >= 0 ; --i)
            {
                nShownCnt ++;

                transform.GetChild(i).gameObject.SetActive(true);
                transform.GetChild(i).GetComponent<UISprite>().spriteName ="Baccarat_GameUI_History_" + ToString_enBatChoice((csFlagDef.en_BAT_CHOICE)arrayChoice[arrayChoice.Length - nShownCnt]);
            }
        }
    }

    string ToString_enBatChoice(csFlagDef.en_BAT_CHOICE choice)
    {
        switch(choice)
        {
        case csFlagDef.en_BAT_CHOICE.PLAYER: return "P";
        case csFlagDef.en_BAT_CHOICE.BANKER: return "B";
        case csFlagDef.en_BAT_CHOICE.TIE: return "T";
        }
        // Any other choice gives an empty suffix, leaving the bare prefix as the sprite name.
        return string.Empty;
    }
}
