using UnityEngine;

/// <summary>
/// Copies m_StrMSG to the label every frame, so a message set while the object is inactive still
/// shows once it is enabled.
/// </summary>
public class csTxtUnityAdsInnerPopupMSG : MonoBehaviour
{
    public string m_StrMSG;
    // Update is called once per frame
    void Update()
    {
        GetComponent<UILabel>().text = m_StrMSG;
    }
}
