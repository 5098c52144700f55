/*
 * Drives the fever gauge bar. Update polls csFeverData, and on each change of the gauge value it
 * starts Co_ChangeGauge, which steps the progress bar toward the new fraction. It also clears any
 * applied fever and removes the looping effect. When the animation ends with the gauge at max, it
 * plays a sound, spawns a burst effect and starts blinking the gauge sprite. Pressing the full
 * gauge opens a question popup; an "ok" answer in PopupRcv sets the static fever flag, shows the
 * fever popup and, once that closes, spawns the looping effect.
 */
using UnityEngine;
using System.Collections;

public class csFeverGauge : MonoBehaviour
{
    private GameObject m_ObjInGameMng;
    private csSoundEffectMng m_ComSEM;

    /// <summary>
    /// Static, so every instance shares it, and other scripts read it through FEVER_APPLY. Only
    /// PopupRcv sets it, and Update clears it whenever the gauge value changes.
    /// </summary>
    static private bool m_bFeverApply = false;
    static public bool FEVER_APPLY
    {
        get { return m_bFeverApply; }
    }

    private Object m_ObjEffFeverBuff;
    private Object m_ObjEffFeverBuff_Loop;
    private GameObject m_pfEffFeverBuff_Loop;
    private Object m_ObjEffFeverBar;
    private GameObject m_EffParent;

    private bool m_bInit;
    /// <summary>
    /// Starts at -1 so the first Update always sees a change. OnPress and the blink loop also read
    /// it as the last seen gauge value.
    /// </summary>
    private int m_nFeverGauge = -1;

    public string m_SND_Name_FEVER_FULL = "EFF_fever_full";

    //*&&&&&&&&&&&&&&&&&&&&&*** 기본제어함수 ***&&&&&&&&&&&&&&&&&&&&&
    //*-----------------------------------------------------------------------
    void Start ()
    {
        m_ComSEM = FindObjectOfType<csSoundEffectMng>().GetComponent<csSoundEffectMng>();

        m_ObjEffFeverBuff = UnityEngine.Resources.Load("InGame/Effects/Bac_FeverBoxAll");
        m_ObjEffFeverBuff_Loop = UnityEngine.Resources.Load("InGame/Effects/Bac_FeverBoxAllroof");
        m_ObjEffFeverBar = UnityEngine.Resources.Load("InGame/Effects/Bac_FeverBar");

        m_EffParent = GameObject.Find("6_Cam_Effect");
        m_ObjInGameMng = GameObject.Find("InGameMng");

        if(GetComponent<UIEventListener>())
            DestroyObject( GetComponent<UIEventListener>() );
    }

    void Update()
    {
        if (m_nFeverGauge != csFeverData.GetGauge())
        {
            // Both ends are passed as fractions of max times ten, e.g. 3 of 10 gives 3.0;
            // Co_ChangeGauge multiplies the target by 0.1 to get the bar value. The slider starts
            // from its current value, so fFrom only picks the direction and the effect's start x.
            // On the first frame fFrom is negative because m_nFeverGauge is -1.
            StartCoroutine(Co_ChangeGauge( ((float)m_nFeverGauge / (float)csFeverData.GetMaxGauge()) * 10 , ((float)csFeverData.GetGauge() / (float)csFeverData.GetMaxGauge()) * 10));
            m_nFeverGauge = csFeverData.GetGauge();
            // Any change to the gauge ends the applied fever and removes the looping effect.
            m_bFeverApply = false;
            DestroyFeverBuffLoopEffect();
        }
    }

    public void DestroyFeverBuffLoopEffect()
    {
        if (m_pfEffFeverBuff_Loop != null)
            DestroyImmediate(m_pfEffFeverBuff_Loop.gameObject);
    }

    IEnumerator Co_ChangeGauge(float fFrom, float fTo)
    {
        GameObject pf_FeverBar = null;

        // The effect is scaled uniformly from a 1280x720 reference using the smaller of the two
        // axis ratios, e.g. 1920x1080 gives 1.5 and 1920x720 gives 1.0.
        float ResolutionWidth = 1280;
        float ResolutionHeight = 720;
        float m_fResolutionX = Screen.width / ResolutionWidth;
        float m_fResolutionY = Screen.height / ResolutionHeight;
        float fGapX = m_fResolutionX - 1;
        float fGapY = m_fResolutionY - 1;
        float fResultGap = fGapX < fGapY ? fGapX : fGapY;
        m_fResolutionX = 1 + fResultGap;
        m_fResolutionY = 1 + fResultGap;

        // Each step moves the slider by 0.01 and waits 0.05 s, so a full 0 to 1 sweep takes about
        // 100 steps, roughly 5 seconds.
        float fPerChangeVal = 0.01f;

        if(fFrom > fTo)
        {
            fPerChangeVal = fPerChangeVal * -1;
        }
        else
        {
            // The first rising change, the one read from the initial -1, spawns no bar effect;
            // later rises do.
            if (m_bInit == false)
            {
                m_bInit = true;
            }
            else
            {
                pf_FeverBar = (GameObject)Instantiate(m_ObjEffFeverBar, Vector3.zero, Quaternion.identity);
                pf_FeverBar.transform.parent = m_EffParent.transform;
                pf_FeverBar.transform.localScale = new Vector3(1, 1, 1);
                pf_FeverBar.transform.localPosition = new Vector3(-624 + (2.2f * (fFrom * 100)), 288, 0);
            }
        }

        UIProgressBar slider = GetComponent<UIProgressBar>();
        float fToPos = fTo * 0.1f;

        while(true)
        {
            slider.value += fPerChangeVal;

            if(pf_FeverBar)
            {
                // x = scale * (-624 + 220 * value), so values 0 to 1 span -624 to -404 at scale 1.
                pf_FeverBar.transform.localPosition = new Vector3(m_fResolutionX * (-624 + (2.2f * (slider.value * 100))), pf_FeverBar.transform.localPosition.y, pf_FeverBar.transform.localPosition.z);
            }

            // The wait comes before the target check, so each step stays on screen for 0.05 s
            // before the loop decides whether to stop.
            yield return new WaitForSeconds(0.05f);

            // The target is reached from either side; an overshoot is clamped back.
            if((fPerChangeVal > 0 && slider.value >= fToPos) || (fPerChangeVal < 0 && slider.value <= fToPos))
            {
                slider.value = fToPos;
                break;
            }
        }

        // The bar effect is destroyed one second after the animation ends.
        if(pf_FeverBar != null)
            Destroy(pf_FeverBar.gameObject, 1);

        // This is checked against the current data after the animation finishes. An animation that
        // ends at max therefore starts the sound, the burst effect and the blink.
        if (csFeverData.GetGauge() == csFeverData.GetMaxGauge())
        {
            m_ComSEM.PlaySound(m_SND_Name_FEVER_FULL, csFlagDef.en_SOUND_KIND.EFFECT);
            StartCoroutine(Co_EffFever());
            StartCoroutine(Co_FeverGaugeAni());
        }
    }

    void OnPress(bool isPressed)
    {
        // Presses are ignored in these cases: the last seen gauge is not full, a round is playing,
        // any popup is open, or fever is already applied. Only the press-down, not the release,
        // opens the question popup.
        if( m_nFeverGauge < csFeverData.GetMaxGauge() )   
            return; 

        if (csInGameManager.PLAYING)
            return;

        if (csPopupMng_InGame.POPUP_KIND != csFlagDef.en_INGAME_POPUP_KIND.NONE)
            return;

        if (m_bFeverApply)
            return;

        if(isPressed)
            FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.FEVER_QUESTION, this.gameObject);
    }

    public void PopupRcv(string ret)
    {
        // Any answer containing "ok" applies fever; every other answer is ignored.
        if(ret.Contains("ok"))
        {
            m_bFeverApply = true;
            StartCoroutine(Co_ShowFeverPopup());
        }
    }

    //*-----------------------------------------------------------------------
    //fever gauge blink 
    IEnumerator Co_FeverGaugeAni()
    {
        yield return null;
        int nIdx = 0;
        bool bIncrease = true;

        string sp_name = "box_fever_gage0";

        // Blinks while the last seen gauge stays at max. A gauge change in Update ends the loop,
        // and the sprite is then reset to frame 0.
        while (m_nFeverGauge == csFeverData.GetMaxGauge())
        {
            yield return new WaitForSeconds(0.2f);

            // The current frame is read back from the sprite name suffix, so the sprite name must
            // be box_fever_gage plus a number or int.Parse throws.
            nIdx = int.Parse(GetComponent<UISprite>().spriteName.Replace(sp_name, string.Empty)); 
            // Ping-pongs over frames 0 to 4: 0, 1, 2, 3, 4, 3, 2, 1, 0, 1 and so on.
            if(bIncrease)
            {
                if(nIdx == 4)
                {
                    bIncrease = false;
                    nIdx--;
                }
                else
                {
                    nIdx++;
                }
            }
            else 
            {
                if( nIdx == 0 )
                {
                    bIncrease = true;
                    nIdx++;
                }
                else
                {
                    nIdx--;
                }
            }

            GetComponent<UISprite>().spriteName = sp_name + nIdx;
        }

        GetComponent<UISprite>().spriteName = sp_name + "0";
    }

    //*-----------------------------------------------------------------------
    // feber
    //*-----------------------------------------------------------------------
    IEnumerator Co_ShowFeverPopup()
    {
        yield return null;
        FindObjectOfType<csPopupMng_InGame>().ShowPopup(csFlagDef.en_INGAME_POPUP_KIND.FEVER, null);

        // The looping effect starts only after the popup kind is no longer FEVER, that is, once
        // the fever popup has closed.
        while( csPopupMng_InGame.POPUP_KIND == csFlagDef.en_INGAME_POPUP_KIND.FEVER )
            yield return null;

        StartCoroutine(Co_EffFeverLoop());
    }

    IEnumerator Co_EffFever()
    {
        // One-shot burst effect under the effect camera root; it is not kept in a field, so
        // nothing here removes it.
        GameObject Eff = (GameObject)Instantiate(m_ObjEffFeverBuff, Vector3.zero, Quaternion.identity);
        Eff.transform.parent = m_EffParent.transform;
        Eff.transform.localPosition = Vector3.zero;
        Eff.transform.localScale = new Vector3(1, 1, 1);

        yield return null;
    }

    IEnumerator Co_EffFeverLoop()
    {
        // Any earlier loop instance is destroyed first so only one exists;
        // DestroyFeverBuffLoopEffect removes it when the gauge changes.
        if (m_pfEffFeverBuff_Loop != null)
            DestroyImmediate(m_pfEffFeverBuff_Loop.gameObject);

        m_pfEffFeverBuff_Loop = (GameObject)Instantiate(m_ObjEffFeverBuff_Loop, Vector3.zero, Quaternion.identity);
        m_pfEffFeverBuff_Loop.transform.parent = m_EffParent.transform;
        m_pfEffFeverBuff_Loop.transform.localPosition = Vector3.zero;
        m_pfEffFeverBuff_Loop.transform.localScale = new Vector3(1, 1, 1);

        yield return null;
    }
}
