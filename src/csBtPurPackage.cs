/*
 * Store button for a package item. When clicked, it asks the StoreMng object's csStoreManager to
 * open a PACKAGE purchase popup named by the parent object. It has no price check and ignores
 * purchase results.
 */
using UnityEngine;

public class csBtPurPackage : csButtonBase {
    Transform   m_ObjStoreMng;
    csStoreManager m_ComStoreMng;
    
    string              m_StrIDX = string.Empty;
	
	void Start()
	{
        base.Start();

        m_ObjStoreMng = GameObject.Find("StoreMng").transform;
        m_ComStoreMng = m_ObjStoreMng.GetComponent<csStoreManager>();               

        m_StrIDX = transform.parent.name;        
	}
	
    void OnClick()
    {
        base.OnClick();
        m_ComStoreMng.ReqPurchasePopup(csFlagDef.en_STORE_PURCHASE_KIND.PACKAGE, transform.parent.name, null);
    }

    void RecvPurchase(bool bPurchesed)
    {
    }
}
