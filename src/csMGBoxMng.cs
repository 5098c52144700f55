/*
 * Manages the child boxes of this object as one group. It can return them to the closed sprite and
 * strip their reward component, show or hide them, or switch their touch colliders. Reward
 * behaviour lives in components added to each box: OpenFake gives random reward components to the
 * boxes that still lack one and reveals every unopened box. Co_Shuffle runs the close, effect and
 * move-back steps on timers and keeps IsShuffleing true until it ends. Start must run before a
 * shuffle, because it caches the effect prefab, the effect's parent and the sound manager.
 */
using UnityEngine;
using System.Collections;

public class csMGBoxMng : MonoBehaviour {

    /// <summary>
    /// True from the moment ShuffleBox is called until Co_Shuffle's last one-second wait ends;
    /// Reset also clears it.
    /// </summary>
    private bool m_bShuffle;
    public  bool IsShuffleing {
        get { return m_bShuffle; }
    }
    public string m_SND_Name_MG_BOX_MIX = "EFF_mg_box_mix";

    private csSoundEffectMng m_ComSEM;

    /// <summary>
    /// Effect prefab loaded from Resources in Start and instantiated once per shuffle under
    /// m_EffParent.
    /// </summary>
    private Object m_pfEffBoxesMix;
    private GameObject m_EffParent;

    public void Start()
    {
        m_EffParent = GameObject.Find("6_Cam_Effect");

        m_pfEffBoxesMix = Resources.Load("InGame/Effects/Bac_MinigameBox");

        // The second lookup fetches a component of the same type from the object that was found.
        csSoundEffectMng SoundMng = FindObjectOfType<csSoundEffectMng>();
        m_ComSEM = SoundMng.GetComponent<csSoundEffectMng>();
    }

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset.
    /// </summary>
    public void Reset()
    {
        m_bShuffle = false;
        // Removes at most one reward component per box, checking water balloon, then ink balloon,
        // then game chip. Every child gets the closed sprite whether or not it has a reward, so
        // each child must carry a UISprite.
        for (int i = 0; i < transform.childCount; i++)
        {
            // The reward classes derive from csMGBox, so this test finds a box with any of them.
            if (transform.GetChild(i).GetComponent<csMGBox>())
            {
                if(transform.GetChild(i).GetComponent(typeof(csMGBox_WaterBalloon))!=null)
                {
                    // Destroy only takes effect at the end of the frame, so the component is still
                    // found by lookups made later in the same frame.
                    Destroy(transform.GetChild(i).GetComponent(typeof(csMGBox_WaterBalloon)));
                }
                else if (transform.GetChild(i).GetComponent(typeof(csMGBox_InkBalloon)) != null)
                {
                    Destroy(transform.GetChild(i).gameObject.GetComponent(typeof(csMGBox_InkBalloon)));
                }
                else if (transform.GetChild(i).GetComponent(typeof(csMGBox_GameChip)) != null)
                {
                    Destroy(transform.GetChild(i).GetComponent(typeof(csMGBox_GameChip)));
                }
            }

            transform.GetChild(i).GetComponent<UISprite>().spriteName = "icon_bomulbox";
        }

    }

    /// <summary>
    /// Every child needs a UISprite and a child named reward with its own UISprite. Each box goes
    /// back to the closed sprite with its reward icon hidden, whether it is being shown or hidden.
    /// </summary>
    public void EnableBoxes(bool bEnable)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(bEnable);

            transform.GetChild(i).GetComponent<UISprite>().spriteName = "icon_bomulbox";
            transform.GetChild(i).FindChild("reward").GetComponent<UISprite>().enabled = false;
        }
    }

    /// <summary>
    /// Touch input is switched by enabling each child's BoxCollider2D, which every child must have.
    /// </summary>
    public void EnableTouch(bool bTouch)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = bTouch;
        }
    }

    /// <summary>
    /// The three counts cap how many boxes get each reward kind; boxes beyond their total get no
    /// component. Candidates are children still showing the closed sprite that have no csMGBox yet.
    /// </summary>
    public void OpenFake(int nWaterBalloonCnt, int nGameChipCnt, int nInkBalloonCnt)
    {
        ArrayList list_Add = new ArrayList();
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<UISprite>().spriteName == "icon_bomulbox"
                && transform.GetChild(i).GetComponent<csMGBox>() == null)
            {
                list_Add.Add(transform.GetChild(i));
            }
        }

        int nWaterBalloonCntFake = nWaterBalloonCnt;
        int nGameChipCntFake = nGameChipCnt;
        int nInkBalloonCntFake = nInkBalloonCnt;

        // Each candidate picks a preferred kind at random: the int overload of Random.Range
        // excludes 3, so the result is 0 to 2. If the preferred kind's count is used up, it falls
        // back in a fixed order. Example: counts 1, 1, 0 with four candidates give the first two
        // one kind each and leave the last two without a component.
        for (int i = 0; i < list_Add.Count; i++)
        {
            Transform tsfBox = (Transform)list_Add[i];

            int nRanPattern = Random.Range(0, 3);
            switch (nRanPattern)
            {
                // Prefer water balloon, then chip, then ink.
                case 0:
                    {
                        if (nWaterBalloonCntFake > 0)
                        {
                            nWaterBalloonCntFake--;
                            tsfBox.gameObject.AddComponent<csMGBox_WaterBalloon>();
                        }
                        else if (nGameChipCntFake > 0)
                        {
                            nGameChipCntFake--;
                            tsfBox.gameObject.AddComponent<csMGBox_GameChip>();
                        }
                        else if (nInkBalloonCntFake > 0)
                        {
                            nInkBalloonCntFake--;
                            tsfBox.gameObject.AddComponent<csMGBox_InkBalloon>();
                        }
                    }
                    break;
                // Prefer chip, then water balloon, then ink.
                case 1:
                    {
                        if (nGameChipCntFake > 0)
                        {
                            nGameChipCntFake--;
                            tsfBox.gameObject.AddComponent<csMGBox_GameChip>();
                        }
                        else if (nWaterBalloonCntFake > 0)
                        {
                            nWaterBalloonCntFake--;
                            tsfBox.gameObject.AddComponent<csMGBox_WaterBalloon>();
                        }
                        else if (nInkBalloonCntFake > 0)
                        {
                            nInkBalloonCntFake--;
                            tsfBox.gameObject.AddComponent<csMGBox_InkBalloon>();
                        }
                    }
                    break;
                // Prefer ink, then chip, then water balloon.
                case 2:
                    {
                        if (nInkBalloonCntFake > 0)
                        {
                            nInkBalloonCntFake--;
                            tsfBox.gameObject.AddComponent<csMGBox_InkBalloon>();
                        }
                        else if (nGameChipCntFake > 0)
                        {
                            nGameChipCntFake--;
                            tsfBox.gameObject.AddComponent<csMGBox_GameChip>();
                        }
                        else if (nWaterBalloonCntFake > 0)
                        {
                            nWaterBalloonCntFake--;
                            tsfBox.gameObject.AddComponent<csMGBox_WaterBalloon>();
                        }
                    }
                    break;
            }
        }

        // AddComponent takes effect at once, so the boxes given a component above are found here.
        // Boxes already opened are skipped, and children left without any component are logged as
        // errors.
        for (int i = 0; i < transform.childCount; i++)
        {
            if(transform.GetChild(i).GetComponent<csMGBox>()!=null)
            {
                if(transform.GetChild(i).GetComponent<csMGBox>().IsOpened == false)
                {
                    transform.GetChild(i).GetComponent<csMGBox>().Open_Fake();
                }
            }
            else
            {
                Debug.LogError("csMGBox is null " + transform.GetChild(i).name);
            }            
        }

    }

    /// <summary>
    /// Setting transform.parent keeps the world transform, so the local scale and position are
    /// reset afterwards to sit the effect at the parent's origin. The caller destroys the returned
    /// object.
    /// </summary>
    GameObject ShowEffect_BoxesMix()
    {
        GameObject MixEff = (GameObject)Instantiate(m_pfEffBoxesMix, Vector3.zero, Quaternion.identity);
        MixEff.transform.parent = m_EffParent.transform;
        MixEff.transform.localScale = new Vector3(1f, 1f, 1f);
        MixEff.transform.localPosition = Vector3.zero;

        return MixEff;
    }

    public void ShuffleBox()
    {
        // The flag is set before the coroutine starts, so callers polling IsShuffleing see it at
        // once.
        m_bShuffle = true;
        StartCoroutine(Co_Shuffle());
    }

    /// <summary>
    /// Timeline after the call: at 1 s the sound plays and the unopened boxes close and move to the
    /// centre. The effect appears at 1.5 s, is destroyed at 3.5 s and the boxes move back, and the
    /// flag clears at 4.5 s. Every child must have a csMGBox here, since these lookups are not
    /// null-checked.
    /// </summary>
    IEnumerator Co_Shuffle()
    {
        yield return new WaitForSeconds(1.0f);
        
        m_ComSEM.PlaySound(m_SND_Name_MG_BOX_MIX, csFlagDef.en_SOUND_KIND.EFFECT);

        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<csMGBox>().IsOpened == false)
            {
                transform.GetChild(i).GetComponent<csMGBox>().CloseAndMoveCenter();
            }
        }

        yield return new WaitForSeconds(0.5f);
        GameObject EffMix = ShowEffect_BoxesMix();

        yield return new WaitForSeconds(1.0f);

        // Together with the wait above, this keeps the mix effect on screen for 2 s.
        yield return new WaitForSeconds(1.0f);
        DestroyImmediate(EffMix.gameObject);

        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<csMGBox>().IsOpened == false)
            {
                transform.GetChild(i).GetComponent<csMGBox>().MoveBack();
            }
        }

        yield return new WaitForSeconds(1.0f);
        m_bShuffle = false;

        yield return null;
    }
}
