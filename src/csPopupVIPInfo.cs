/*
 * Shows the info block for whichever VIP tab is selected in the enclosing csPopupVIP. Start caches
 * the six blocks vip1 to vip6 and finds the popup through its parents. Update then polls
 * SELTAP_VIP and switches blocks only when the value changes.
 */
using UnityEngine;

public class csPopupVIPInfo : MonoBehaviour
{
    /// <summary>
    /// Starts at 0 so that, with the default tab of 1, the first Update sees a change and shows
    /// vip1.
    /// </summary>
    private int m_nNowSelID;

    private Transform m_VIP1;
    private Transform m_VIP2;
    private Transform m_VIP3;
    private Transform m_VIP4;
    private Transform m_VIP5;
    private Transform m_VIP6;

    private csPopupVIP m_ComVIP;

    private void Start()
    {
        // The blocks must exist as direct children named vip1 to vip6, because ChangeActiveInfo
        // uses all six.
        m_VIP1 = transform.FindChild("vip1");
        m_VIP2 = transform.FindChild("vip2");
        m_VIP3 = transform.FindChild("vip3");
        m_VIP4 = transform.FindChild("vip4");
        m_VIP5 = transform.FindChild("vip5");
        m_VIP6 = transform.FindChild("vip6");

        Transform PopupBase = GetPopupBase();

        // Without the popup or its csPopupVIP, m_ComVIP stays null and Update never changes the
        // blocks.
        if (PopupBase == null)
        {
            Debug.LogError("PopupBase is null", transform);
            return;
        }

        m_ComVIP = PopupBase.GetComponent<csPopupVIP>();

        if (m_ComVIP == null)
        {
            Debug.LogError("csPopupVIP is null", transform);
            return;
        }
    }

    private void Update()
    {
        // Unity's object check is false for a missing or destroyed csPopupVIP.
        if (m_ComVIP)
        {
            if (m_ComVIP.SELTAP_VIP != m_nNowSelID)
            {
                m_nNowSelID = m_ComVIP.SELTAP_VIP;
                ChangeActiveInfo();
            }
        }
    }

    private Transform GetPopupBase()
    {
        // GetComponentInParent checks this object first, then walks up to the nearest csPopupBase.
        csPopupBase popupbase = GetComponentInParent<csPopupBase>();
        if (popupbase == null) 
            return null;
        else return popupbase.transform;
    }

    private void ChangeActiveInfo()
    {
        // Exactly one block is active for values 1 to 6; any other value keeps the blocks as they
        // were.
        switch (m_nNowSelID)
        {
            case 1:
                m_VIP1.gameObject.SetActive(true);
                m_VIP2.gameObject.SetActive(false);
                m_VIP3.gameObject.SetActive(false);
                m_VIP4.gameObject.SetActive(false);
                m_VIP5.gameObject.SetActive(false);
                m_VIP6.gameObject.SetActive(false);
                break;
            case 2:
                m_VIP1.gameObject.SetActive(false);
                m_VIP2.gameObject.SetActive(true);
                m_VIP3.gameObject.SetActive(false);
                m_VIP4.gameObject.SetActive(false);
                m_VIP5.gameObject.SetActive(false);
                m_VIP6.gameObject.SetActive(false);
                break;
            case 3:
                m_VIP1.gameObject.SetActive(false);
                m_VIP2.gameObject.SetActive(false);
                m_VIP3.gameObject.SetActive(true);
                m_VIP4.gameObject.SetActive(false);
                m_VIP5.gameObject.SetActive(false);
                m_VIP6.gameObject.SetActive(false);
                break;
            case 4:
                m_VIP1.gameObject.SetActive(false);
                m_VIP2.gameObject.SetActive(false);
                m_VIP3.gameObject.SetActive(false);
                m_VIP4.gameObject.SetActive(true);
                m_VIP5.gameObject.SetActive(false);
                m_VIP6.gameObject.SetActive(false);
                break;
            case 5:
                m_VIP1.gameObject.SetActive(false);
                m_VIP2.gameObject.SetActive(false);
                m_VIP3.gameObject.SetActive(false);
                m_VIP4.gameObject.SetActive(false);
                m_VIP5.gameObject.SetActive(true);
                m_VIP6.gameObject.SetActive(false);
                break;
            case 6:
                m_VIP1.gameObject.SetActive(false);
                m_VIP2.gameObject.SetActive(false);
                m_VIP3.gameObject.SetActive(false);
                m_VIP4.gameObject.SetActive(false);
                m_VIP5.gameObject.SetActive(false);
                m_VIP6.gameObject.SetActive(true);
                break;
        }
    }
}
