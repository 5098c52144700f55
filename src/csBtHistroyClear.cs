/*
 * Button that runs the base click handling and then empties the shared history data.
 */
using UnityEngine;

public class csBtHistroyClear : csButtonBase 
{
    //*&&&&&&&&&&&&&&&&&&&&&*** 이벤트함수 ***&&&&&&&&&&&&&&&&&&&&&&&&
    //*-----------------------------------------------------------------------
    void OnClick()
    {
        base.OnClick();
        csHistoryData.Clear();
    }
}
