/*
 * Sends a click to the more-rows loader chosen by the parent's name: a name containing "best"
 * picks the best list, and "oneplay" picks the one-play list.
 */
using UnityEngine;

public class csBtRankMore : MonoBehaviour {

    void OnClick()
    {
        if(transform.parent.name.ToLower().Contains("best"))
        {
            transform.GetComponentInParent<csGroupRankItems_Best>().ReqAndAddMoreData();
        }
        else if (transform.parent.name.ToLower().Contains("oneplay"))
        {
            transform.GetComponentInParent<csGroupRankItems_OnePlay>().ReqAndAddMoreData();
        }
    }
}
