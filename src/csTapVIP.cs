/*
 * Makes each VIP tab button forward its clicks to csPopupVIP. It also disables the button whose
 * number matches the selected tab, so the current tab cannot be clicked again.
 */
using UnityEngine;

public class csTapVIP : csButtonBase
{
    private int m_nID;
    private int m_nNowSelID;

    private csPopupVIP m_ComVIP;

    private void Start()
    {        
        base.Start();
        
        // The button's name must be bt_tap_vip followed by digits, so bt_tap_vip2 gives 2.
        m_nID = int.Parse(transform.name.Replace("bt_tap_vip", string.Empty));

        Transform PopupBase = GetPopupBase();

        if (PopupBase == null)
        {
            Debug.LogError("PopupBase is null", transform);
            return;
        }

        m_ComVIP = PopupBase.GetComponent<csPopupVIP>();

        if (m_ComVIP == null)
        {
            Debug.LogError("csPopupVIP is null", transform);
        }

        // m_nNowSelID is still 0 here, so every tab starts enabled until the first Update syncs
        // with SELTAP_VIP.
        ChangeSprite();
    }

    private void Update()
    {
        if (m_ComVIP)
        {
            if (m_ComVIP.SELTAP_VIP != m_nNowSelID)
            {
                m_nNowSelID = m_ComVIP.SELTAP_VIP;
                ChangeSprite();
            }
        }
    }

    private Transform GetPopupBase()
    {
        csPopupBase popupbase = GetComponentInParent<csPopupBase>();
        if (popupbase == null)
            return null;
        else return popupbase.transform;
    }

    private void ChangeSprite()
    {
        if (m_nID != m_nNowSelID)
            GetComponent<UIButton>().isEnabled = true;
        else
            GetComponent<UIButton>().isEnabled = false;
    }

    private void OnClick()
    {
        base.OnClick();
        // Passes its own name, which csPopupVIP parses back into this tab's number.
        m_ComVIP.SendMessage("ClickButton", transform.name);
    }
}
