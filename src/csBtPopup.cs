/*
 * Passes a click on to the nearest csPopupBase on this object or its parents, as a ClickButton
 * message carrying this object's name; if there is none, nothing is sent.
 */
using UnityEngine;

public class csBtPopup : csButtonBase
{
    void OnClick()
    {
        base.OnClick();
        SendParent_Click(transform);
    }

    protected virtual void SendParent_Click(Transform parent)
    {
        csPopupBase popup = transform.GetComponentInParent<csPopupBase>();

        if (popup == null)
            return;

        popup.SendMessage("ClickButton", transform.gameObject.name);
    }
}
