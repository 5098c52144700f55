/*
 * Watches the store's selected tab. When the tab changes, it sets this object's local x to 10
 * after a 0.1 second delay and keeps y and z.
 */
using UnityEngine;
using System.Collections;

public class csStoreCamScrollPos : MonoBehaviour 
{
    csFlagDef.en_STORE_TAP m_enNowTap;

	// Use this for initialization
	void Start () 
    {
        m_enNowTap = csStoreManager.SELECTED_TAP;
	}

    void Update()
    {
        if(csStoreManager.SELECTED_TAP != m_enNowTap)
        {
            m_enNowTap = csStoreManager.SELECTED_TAP;
            ReposCam();
        }
    }
    public void ReposCam()
    {
        StartCoroutine(Co_Repos());
    }

    IEnumerator Co_Repos()
    {        
        // WaitForSeconds is scaled by Time.timeScale. Tab changes made within the delay each start
        // their own coroutine.
        yield return new WaitForSeconds(0.1f);

        transform.localPosition = new Vector3(10, transform.localPosition.y, transform.localPosition.z);
    }
}
