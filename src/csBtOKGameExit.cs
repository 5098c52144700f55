/*
 * On click, calls OnApplicationPause(true) on the scene's csIGAWorkManager and then quits the
 * application.
 */
using UnityEngine;


public class csBtOKGameExit : MonoBehaviour
{
    GameObject m_ObjGameExitMng;

    void Start()
    {
        m_ObjGameExitMng = GameObject.Find("GameExitMng");
    }

    void OnClick()
    {
        FindObjectOfType<csIGAWorkManager>().OnApplicationPause(true);

        Application.Quit();
    }
}
