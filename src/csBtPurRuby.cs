/*
 * Store button for a ruby pack. Clicking asks the store manager on the StoreMng object for a RUBY
 * purchase popup named by the parent object, and purchase results are ignored.
 */
using UnityEngine;

public class csBtPurRuby : csButtonBase {
    Transform m_ObjStoreMng;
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
        m_ComStoreMng.ReqPurchasePopup(csFlagDef.en_STORE_PURCHASE_KIND.RUBY, transform.parent.name, null);
    }

    void RecvPurchase(bool bPurchesed)
    {
    }
}
