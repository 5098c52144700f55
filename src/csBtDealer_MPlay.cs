using UnityEngine;

/// <summary>
/// CS BT dealer_ M play.
/// 딜러체인지 말풍선용 버튼
/// </summary>
public class csBtDealer_MPlay : MonoBehaviour
{

    private csDealerChangeManager m_ComDealerChangeMng;
    private int m_nIDX;

    // Use this for initialization
    void Start()
    {
        // Index is read from the object's name, so the object must be named "Item_<n>" or
        // int.Parse throws.
        m_nIDX = int.Parse(transform.name.Replace("Item_", string.Empty));
        m_ComDealerChangeMng = FindObjectOfType<csDealerChangeManager>();
    }

#region button
    void OnClick()
    {
        // Only records the chosen dealer on the manager; other components poll MOVIE_SEL_IDX to
        // react.
        m_ComDealerChangeMng.MOVIE_SEL_IDX = m_nIDX;
    }
#endregion    

    // Update is called once per frame
    void Update()
    {
    }
}
