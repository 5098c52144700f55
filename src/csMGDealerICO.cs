/*
 * Sets the dealer face sprite from the selected dealer index, both at start and on every enable,
 * so showing the object again picks up a newly chosen dealer.
 */
using UnityEngine;

public class csMGDealerICO : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {

        GetComponent<UISprite>().spriteName =
            "DelerFace" + csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX;
	}

    void OnEnable()
    {
        GetComponent<UISprite>().spriteName =
            "DelerFace" + csMyInvenData.MYDEALER_INFO.SELECT_DEALER_IDX;
    }
}
