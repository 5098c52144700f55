/*
 * Shows or hides a UISprite card by setting its alpha to 1 or 0, optionally swapping its sprite,
 * and puts it back at its local origin.
 */
using UnityEngine;

public class csHiddenCard : MonoBehaviour {

    void Start()
    {
        DisableCard();
    }

    void Reset()
    {
        DisableCard();
    }

	public void EnableCard(string sp_name)
	{
        GetComponent<UISprite>().alpha = 1.0f;
        GetComponent<UISprite>().spriteName = sp_name;
        transform.localPosition = Vector3.zero;
    }

    public void DisableCard()
    {
        GetComponent<UISprite>().alpha = 0.0f;
        transform.localPosition = Vector3.zero;
    }
}
