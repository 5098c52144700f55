/*
 * Base class for a mini-game box. Start finds the manager object and hides the reward sprite and
 * its chip label. Open marks the box opened and plays the open effect, while each subclass defines
 * Open_Fake. CloseAndMoveCenter records the box position, restores the closed sprite and slides
 * the box to the local origin; MoveBack slides it back to the recorded position. HideReward
 * shrinks the reward sprite away and then hides it.
 */
using UnityEngine;
using System.Collections;

public abstract class csMGBox : MonoBehaviour
{
	protected UISprite m_ComReward;
    protected UILabel m_ComChip;
    /// <summary>
    /// Open sets both flags together, and nothing in this class clears them.
    /// </summary>
    protected bool m_bOpening;
    protected bool m_bOpened;

    protected GameObject m_Obj_TieMGMng;

    /// <summary>
    /// CloseAndMoveCenter saves this and MoveBack reads it, so calling MoveBack before any
    /// CloseAndMoveCenter moves the box to (0,0).
    /// </summary>
    private Vector3 m_Vt3OriPos = Vector3.zero;

    private GameObject m_EffParent;
    private Object m_pfEffOpenBox;

    public bool IsOpening { get { return m_bOpening;} }
    public bool IsOpened { get { return m_bOpened;} }

    public virtual void Open()
    {
        m_bOpened = true;
        m_bOpening = true;

        // Looks the reward child up again and resets it to full scale and hidden, so Open does not
        // depend on Start having run.
        m_ComReward = transform.FindChild("reward").GetComponent<UISprite>();
        m_ComReward.transform.localScale = new Vector3(1, 1, 1);
        m_ComReward.enabled = false;

        m_ComChip = m_ComReward.transform.FindChild("txt_chips").GetComponent<UILabel>();
        m_ComChip.enabled = false;

        // 상자열기 이펙트 출력.
        ShowEffect_OpenBox();
    }

    public void Start()
    {
        m_Obj_TieMGMng = GameObject.Find("TieMGMng");

        // Requires a child named reward with a UISprite, which in turn has a child txt_chips with
        // a UILabel. If either is missing, FindChild returns null and the GetComponent call
        // throws.
        m_ComReward = transform.FindChild("reward").GetComponent<UISprite>();
        m_ComReward.enabled = false;
        m_ComReward.transform.localScale = new Vector3(1, 1, 1);

        m_ComChip = m_ComReward.transform.FindChild("txt_chips").GetComponent<UILabel>();
        m_ComChip.enabled = false;

    }

    public abstract void Open_Fake();

    public void CloseAndMoveCenter()
    {
        m_Vt3OriPos = transform.localPosition;

        // Restores the closed box sprite and hides the reward before the move starts.
        GetComponent<UISprite>().spriteName = "icon_bomulbox";
        m_ComReward.enabled = false;

        StartCoroutine( Co_MoveCenter() );
    }

    public void MoveBack()
    {
        StartCoroutine(Co_MoveBack());
    }

    private IEnumerator Co_MoveCenter()
    {
        // Moves toward local (0,0) at 1000 units per second. Because a Vector2 is assigned back to
        // the position, z becomes 0.
        Vector2 Vec2MovePos = new Vector2(0, 0);
        float fMoveSpeed = 1000f;
        bool bMoveing = true;

        while(bMoveing)
        {
            Vector2 m_Vec2MyPosition = transform.localPosition;
            Vector2 vec2Dir = Vec2MovePos - m_Vec2MyPosition;
            // When the box is already at the target, Normalize leaves a zero vector. The step is
            // then 0 and equals the remaining 0, so the loop ends.
            vec2Dir.Normalize();

            Vector2 vec2Temp = vec2Dir * (Time.deltaTime * fMoveSpeed);
            vec2Temp = m_Vec2MyPosition + vec2Temp;

            //------------------------------------------------------
            float fNowDistance = Vector2.Distance(vec2Temp, m_Vec2MyPosition);
            float fDestDistance = Vector2.Distance(Vec2MovePos, m_Vec2MyPosition);

            // Snaps to the target when this frame's step would reach or pass it. E.g. at 60 fps
            // the step is about 16.7 units, so a box with 10 units left arrives this frame.
            if (fNowDistance >= fDestDistance)
            {
                m_Vec2MyPosition = Vec2MovePos;
                bMoveing = false;
            }
            else
            {
                m_Vec2MyPosition = vec2Temp;
            }
            //------------------------------------------------------
            transform.localPosition = m_Vec2MyPosition;

            yield return null;
        }
    }

    private IEnumerator Co_MoveBack()
    {
        // Returns to the position saved by CloseAndMoveCenter; z is dropped to 0 just as in
        // Co_MoveCenter.
        Vector2 Vec2MovePos = new Vector2(m_Vt3OriPos.x, m_Vt3OriPos.y);
        float fMoveSpeed = 1000f;
        bool bMoveing = true;

        while (bMoveing)
        {
            Vector2 m_Vec2MyPosition = transform.localPosition;
            Vector2 vec2Dir = Vec2MovePos - m_Vec2MyPosition;
            vec2Dir.Normalize();

            Vector2 vec2Temp = vec2Dir * (Time.deltaTime * fMoveSpeed);
            vec2Temp = m_Vec2MyPosition + vec2Temp;

            //------------------------------------------------------
            float fNowDistance = Vector2.Distance(vec2Temp, m_Vec2MyPosition);
            float fDestDistance = Vector2.Distance(Vec2MovePos, m_Vec2MyPosition);

            if (fNowDistance >= fDestDistance)
            {
                m_Vec2MyPosition = Vec2MovePos;
                bMoveing = false;
            }
            else
            {
                m_Vec2MyPosition = vec2Temp;
            }
            //------------------------------------------------------
            transform.localPosition = m_Vec2MyPosition;

            yield return null;
        }
    }

    /// <summary>
    /// Finds the effect root and loads the prefab on first use and caches both. The effect is
    /// placed 30 units above the box's local position, under the effect root.
    /// </summary>
    public void ShowEffect_OpenBox()
    {
        if(m_EffParent == null)
        {
            m_EffParent = GameObject.Find("6_Cam_Effect");
        }

        if(m_pfEffOpenBox == null)
        {
            m_pfEffOpenBox = UnityEngine.Resources.Load("InGame/Effects/Bac_MiniGameBoxOpen");
        }

        GameObject Eff = (GameObject)Instantiate(m_pfEffOpenBox, Vector3.zero, Quaternion.identity);
        Eff.transform.parent = m_EffParent.transform;
        Eff.transform.localScale = new Vector3(1, 1, 1);
        Eff.transform.localPosition = transform.localPosition + new Vector3(0, 30, 0);
    }

    public void HideReward()
    {
        StartCoroutine(Co_HideReward());
    }

    /// <summary>
    /// Shows the reward at full scale and shrinks it by 0.1 per frame until x drops below 0.3. It
    /// then hides the sprite and the chip label and restores scale 1 for the next reveal.
    /// </summary>
    IEnumerator Co_HideReward()
    {
        m_ComReward.enabled = true;
        m_ComReward.transform.localScale = new Vector3(1, 1, 1);

        while (true)
        {
            m_ComReward.transform.localScale -= new Vector3(0.1f, 0.1f, 0.1f);

            if(m_ComReward.transform.localScale.x < 0.3f)
                break;

            yield return null;
        }

        m_ComReward.enabled = false;
        m_ComReward.transform.localScale = new Vector3(1, 1, 1);
        m_ComChip.enabled = false;
    }
}
