/*
 * Shows or hides the sibling object named bg, which is found once under the parent and then
 * cached.
 */
using UnityEngine;

public class csLoadingMng_Game : MonoBehaviour
{
    private Transform m_ObjBG;

    private void SetVisible(bool bShow)
    {
        if( m_ObjBG == null ) m_ObjBG = transform.parent.FindChild("bg");
            m_ObjBG.gameObject.SetActive(bShow);
    }
}
