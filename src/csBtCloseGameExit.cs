/*
 * On click, sends ClosePopupExit to the object named GameExitMng, which is looked up once in
 * Start.
 */
using UnityEngine;


public class csBtCloseGameExit : MonoBehaviour
{
    GameObject m_ObjGameExitMng;

    void Start()
    {
        m_ObjGameExitMng = GameObject.Find("GameExitMng");
    }

    void OnClick()
    {
        m_ObjGameExitMng.SendMessage("ClosePopupExit");
    }
}
