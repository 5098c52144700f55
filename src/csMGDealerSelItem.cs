/*
 * Fills one gallery item, whose object name is Item_ followed by a number, from the selected
 * dealer's data. When that entry's unlock flag is set, the icon uses the gallery atlas and the
 * state sprite is shown; otherwise the icon uses the small atlas. Init runs on both Start and
 * OnEnable and loads the bundle each time. The bundle is unloaded together with its assets when
 * the item is destroyed.
 */
using UnityEngine;

public class csMGDealerSelItem : MonoBehaviour {
    
    private int m_nIDX;
    private csMyInvenData.csDealerData m_dealer_info;

    //AssetBundle
    AssetBundle m_ab_dealer;
    UIAtlas m_atl_dealer;
    UIAtlas m_atl_dealer_s;

    void Start()
    {
        Init();
    }

    void OnEnable()
    {
        Init();
    }

    void Init()
    {
        m_nIDX = int.Parse(transform.name.Replace("Item_", string.Empty));

        m_dealer_info = csMyInvenData.MYDEALER_INFO.GetDealerData(csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX);
        // Returns early, leaving the sprites as they were, when there is no dealer data or no
        // bundle.
        if (m_dealer_info == null)
            return;

        m_ab_dealer = csUpdateInfo.GetAssetBundle(csFlagDef.GetBundleName_SelDealerIDX(),PATCHINFO_KIND.INGAME);
        if(m_ab_dealer == null)
            return;

        // The name index is 1-based, so Item_1 reads entry 0 of the unlock list.
        bool bIsEnd = (bool)m_dealer_info.ArrChMovie_UnLock[m_nIDX - 1];

        m_atl_dealer = (UIAtlas)m_ab_dealer.Load(csFlagDef.GetSpName_Gallery_IDX(m_nIDX), typeof(UIAtlas));
        m_atl_dealer_s = (UIAtlas)m_ab_dealer.Load("ngui_atl_mg_dealer_s", typeof(UIAtlas));

        transform.FindChild("ico").GetComponent<UISprite>().atlas = bIsEnd ? m_atl_dealer : m_atl_dealer_s;
        transform.FindChild("ico").GetComponent<UISprite>().spriteName    = csFlagDef.GetSpName_ICO(bIsEnd,m_nIDX);
        transform.FindChild("state").GetComponent<UISprite>().enabled = bIsEnd;
    }

    void OnDestroy()
    {
        UnLoadAssetBundle();
    }

    /// <summary>
    /// 어셋번들 제거 void UnLoadAssetBundle()
    /// </summary>
    void UnLoadAssetBundle()
    {
        System.GC.Collect();

        if (m_ab_dealer)
        {
            // Unload(true) also unloads the assets loaded from the bundle, including both atlases,
            // which is why the atlas fields are only cleared afterwards.
            m_ab_dealer.Unload(true);
            m_ab_dealer = null;
        }
        if (m_atl_dealer)
        {
            m_atl_dealer = null;
        }
        if (m_atl_dealer_s)
        {
            m_atl_dealer_s = null;
        }
    }
}
