/*
 * Shows or hides one group of store items by tab. The object's name decides which tab the group
 * belongs to. Each frame it compares csStoreManager.SELECTED_TAP with the last value seen and
 * turns its Offset child on or off only when the tab changes.
 */
using UnityEngine;

public class csStoreItemGroup : MonoBehaviour {
    Transform m_ObjStoreMng;
    csStoreManager m_ComMng;
    
    Transform m_ObjGroup;
    Transform m_objCamScroll;
    
    /// <summary>
    /// Starts at the enum default. If the selected tab already equals that default on the first
    /// frame, no toggle happens and Offset keeps its scene-set active state.
    /// </summary>
    csFlagDef.en_STORE_TAP m_enNowTap;
    csFlagDef.en_STORE_TAP m_enTap;

	// Use this for initialization
	void Start () 
    {
        m_ObjStoreMng = GameObject.Find("StoreMng").transform;
        m_ComMng = m_ObjStoreMng.GetComponent<csStoreManager>();

        // A name outside these four cases leaves m_enTap at the enum default.
        switch (name)
        {
            case "Group_Items_Dealer":
                m_enTap = csFlagDef.en_STORE_TAP.DEALER;
                break;
            case "Group_Items_Functional":
                m_enTap = csFlagDef.en_STORE_TAP.FUNCTIONAL;
                break;
            case "Group_Items_Ruby":
                m_enTap = csFlagDef.en_STORE_TAP.RUBY;
                break;
            case "Group_Items_Package":
                m_enTap = csFlagDef.en_STORE_TAP.PACKAGE;
                break;
        }

        m_ObjGroup = transform.FindChild("Offset");
        m_objCamScroll = transform.parent.FindChild("Cam_Scroll");
	}

    void Update()
    {
        if (csStoreManager.SELECTED_TAP != m_enNowTap)
        {
            m_enNowTap = csStoreManager.SELECTED_TAP;

            if (m_enTap == m_enNowTap)
                m_ObjGroup.gameObject.SetActive(true);
            else
                m_ObjGroup.gameObject.SetActive(false);
        }
    }
}
