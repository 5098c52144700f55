/*
 * Shows a notice whose title and body come from a static notice, which must be set through
 * NOTICE_INFO before ShowPopup; the close button only closes it.
 */
using UnityEngine;

public class csPopupServerCheck : csPopupBase
{
    static csPatchManager.st_Notice m_stInfo;

    public static csPatchManager.st_Notice NOTICE_INFO
    {
        get { return m_stInfo; }
        set { m_stInfo = value; }
    }

    public override void ShowPopup( GameObject objRcv )
    {
        base.ShowPopupEx( objRcv, false );

        m_Obj_bg.FindChild("inner_bg").FindChild("txt_title").GetComponent<UILabel>().text = m_stInfo.TITLE;
        // Literal backslash-n pairs in the text become real line breaks in the label.
        m_Obj_bg.FindChild("inner_bg").FindChild("txt_contents").GetComponent<UILabel>().text = m_stInfo.CONTENTS.Replace( "\\n", "\n" );
    }

    public override void ClickButton(string btname)
    {
        if( btname.Contains("bt_close") )
        {
            ClosePopupEx(false);
        }
    }
}
