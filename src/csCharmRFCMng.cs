/*
 * Runs the charm scene as a small state machine held in static fields, so other components switch
 * screens just by assigning SCENE_STATE or RFC_KIND. Update compares the state with the one last
 * applied, and on a change SceneStateChange toggles the default, attempt, result and movie groups.
 * It also starts the matching movie from persistentDataPath and plays two sounds. Entering TRY
 * calls csCharmRFCState_Try.ShowView, whose coroutine later sets RFC_SUCCESS or RFC_FAIL; the
 * result close button sets DEFAULT again.
 */
using UnityEngine;


public class csCharmRFCMng : MonoBehaviour
{
    /// <summary>
    /// Current scene state; as a static it outlives this component, and Start resets it so the
    /// scene opens in DEFAULT.
    /// </summary>
    private static csFlagDef.en_CHARM_RFC_SCENE_STATE m_enSceneState;
    public static csFlagDef.en_CHARM_RFC_SCENE_STATE SCENE_STATE
    {
        get { return m_enSceneState; }
        set { m_enSceneState = value; }
    }
    /// <summary>
    /// The state last applied by SceneStateChange; Start sets it to NONE so that the first Update
    /// always applies DEFAULT.
    /// </summary>
    private static csFlagDef.en_CHARM_RFC_SCENE_STATE m_enSceneState_Prev;


    /// <summary>
    /// Card kind for the current attempt; csCharmRFCState_Try sends "1" for NORMAL and "2"
    /// otherwise, and the rate texts double the rate for ADVANCE.
    /// </summary>
    private static csFlagDef.en_CHARM_RFC_KIND m_enRFCKind;
    public static csFlagDef.en_CHARM_RFC_KIND RFC_KIND
    {
        get { return m_enRFCKind; }
        set { m_enRFCKind = value; }
    }

    /// <summary>
    /// The level before the last attempt; csCharmRFCState_Try writes it before its request, and the
    /// PrevLv texts read it on the result screens.
    /// </summary>
    private static csFlagDef.BUFF_CHARM m_enResult_LV_Prev;
    public static csFlagDef.BUFF_CHARM RESULT_LV_PREV
    {
        get { return m_enResult_LV_Prev; }
        set { m_enResult_LV_Prev = value; }
    }

    private GameObject m_ObjBtBack;
    private GameObject m_ObjDefault;
    private GameObject m_ObjCharmRFC;
    private GameObject m_ObjCharmRFC_Try;
    private GameObject m_ObjCharmRFC_S;
    private GameObject m_ObjCharmRFC_F;
    private GameObject m_ObjMovie;

    private csSoundEffectMng m_ComSEM;

    public string m_SND_Name_RFC_WORK = "EFF_rfc_work";
    public string m_SND_Name_RFC_SUCCESS = "EFF_rfc_success";
    public string m_SND_Name_RFC_FAIL = "EFF_rfc_fail";

    public string m_SND_Name_RFC_WORK_TALK = "EFF_rfc_work_talk";
    public string m_SND_Name_RFC_SUCCESS_TALK = "EFF_rfc_success_talk";
    public string m_SND_Name_RFC_FAIL_TALK = "EFF_rfc_fail_talk";

    void Start()
    {
        m_enSceneState = csFlagDef.en_CHARM_RFC_SCENE_STATE.DEFAULT;
        m_enSceneState_Prev = csFlagDef.en_CHARM_RFC_SCENE_STATE.NONE;
        m_enRFCKind = csFlagDef.en_CHARM_RFC_KIND.NORMAL;

        // GameObject.Find returns only active objects, so these groups and bt_back must be active
        // when Start runs, and Group_CharmRFC must have children named Try, RFC_Success and
        // RFC_Fail.
        m_ObjDefault = GameObject.Find("Group_Default");

        m_ObjCharmRFC = GameObject.Find("Group_CharmRFC");
        m_ObjCharmRFC_Try = m_ObjCharmRFC.transform.FindChild("Try").gameObject;
        m_ObjCharmRFC_S = m_ObjCharmRFC.transform.FindChild("RFC_Success").gameObject;
        m_ObjCharmRFC_F = m_ObjCharmRFC.transform.FindChild("RFC_Fail").gameObject;

        m_ObjMovie = GameObject.Find("Group_Movie");

        m_ObjBtBack = GameObject.Find("bt_back");

        m_ComSEM = FindObjectOfType<csSoundEffectMng>().GetComponent<csSoundEffectMng>();
    }


    void Update()
    {
        // Prev is updated before the change is handled, so a state assigned during handling
        // differs from Prev and is applied on a later frame instead of being skipped.
        if (m_enSceneState != m_enSceneState_Prev)
        {
            m_enSceneState_Prev = m_enSceneState;
            SceneStateChange();
        }
    }

    void SceneStateChange()
    {
        // States other than the four handled here, such as NONE, leave the screen unchanged.
        switch (m_enSceneState)
        {
            case csFlagDef.en_CHARM_RFC_SCENE_STATE.DEFAULT:
                {
                    // The back button is shown only in DEFAULT; the other three states hide it.
                    m_ObjBtBack.SetActive(true);

                    m_ObjDefault.SetActive(true);
                    m_ObjCharmRFC.SetActive(false);
                    m_ObjMovie.SetActive(false);
                }
                break;

            case csFlagDef.en_CHARM_RFC_SCENE_STATE.TRY:
                {
                    m_ObjBtBack.SetActive(false);

                    m_ObjDefault.SetActive(false);
                    m_ObjCharmRFC.SetActive(true);
                    m_ObjCharmRFC_Try.SetActive(true);
                    m_ObjCharmRFC_S.SetActive(false);
                    m_ObjCharmRFC_F.SetActive(false);
                    m_ObjMovie.SetActive(true);

                    m_ObjMovie.GetComponent<csCharmRFCMovie>().Video_Play("file://" + Application.persistentDataPath + "/ingame_mv_charm_rfc_try.mp4");
                    // ShowView only sets a flag, so the server request starts on a later frame,
                    // and only if the state is still TRY.
                    m_ObjCharmRFC_Try.GetComponent<csCharmRFCState_Try>().ShowView();

                    m_ComSEM.PlaySound(m_SND_Name_RFC_WORK, csFlagDef.en_SOUND_KIND.EFFECT);
                    m_ComSEM.PlaySound(m_SND_Name_RFC_WORK_TALK, csFlagDef.en_SOUND_KIND.EFFECT);

                }
                break;

            case csFlagDef.en_CHARM_RFC_SCENE_STATE.RFC_SUCCESS:
                {
                    m_ObjBtBack.SetActive(false);

                    m_ObjDefault.SetActive(false);
                    m_ObjCharmRFC.SetActive(true);
                    m_ObjCharmRFC_Try.SetActive(false);
                    m_ObjCharmRFC_S.SetActive(true);
                    m_ObjCharmRFC_F.SetActive(false);
                    m_ObjMovie.SetActive(true);

                    m_ObjMovie.GetComponent<csCharmRFCMovie>().Video_Play("file://" + Application.persistentDataPath + "/ingame_mv_charm_rfc_success.mp4");

                    m_ComSEM.PlaySound(m_SND_Name_RFC_SUCCESS, csFlagDef.en_SOUND_KIND.EFFECT);
                    m_ComSEM.PlaySound(m_SND_Name_RFC_SUCCESS_TALK, csFlagDef.en_SOUND_KIND.EFFECT);
                }
                break;

            case csFlagDef.en_CHARM_RFC_SCENE_STATE.RFC_FAIL:
                {
                    m_ObjBtBack.SetActive(false);

                    m_ObjDefault.SetActive(false);
                    m_ObjCharmRFC.SetActive(true);
                    m_ObjCharmRFC_Try.SetActive(false);
                    m_ObjCharmRFC_S.SetActive(false);
                    m_ObjCharmRFC_F.SetActive(true);
                    m_ObjMovie.SetActive(true);

                    m_ObjMovie.GetComponent<csCharmRFCMovie>().Video_Play("file://" + Application.persistentDataPath + "/ingame_mv_charm_rfc_fail.mp4");

                    m_ComSEM.PlaySound(m_SND_Name_RFC_FAIL, csFlagDef.en_SOUND_KIND.EFFECT);
                    m_ComSEM.PlaySound(m_SND_Name_RFC_FAIL_TALK, csFlagDef.en_SOUND_KIND.EFFECT);
                }
                break;
        }
    }
}
