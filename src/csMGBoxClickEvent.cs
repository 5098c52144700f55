/*
 * On click, after the base handling, sends ClickBox with this box's transform to the TieMGMng
 * object if it exists.
 */
using UnityEngine;

public class csMGBoxClickEvent : csButtonBase
{
    void OnClick()
    {
        base.OnClick();

        GameObject TieMGMng = GameObject.Find("TieMGMng");
        if (TieMGMng)
        {
            TieMGMng.transform.SendMessage("ClickBox", transform);
        }
    }
}
