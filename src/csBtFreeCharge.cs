/*
 * Enables the attached button only while the player has free charges left, checking at start and
 * again on each enable.
 */
using UnityEngine;

public class csBtFreeCharge : MonoBehaviour
{
	void Start()
	{
        GetComponent<UIButton>().isEnabled = csMyInvenData.FreeChargeCnt <= 0 ? false : true;
    }

    void OnEnable()
    {
        GetComponent<UIButton>().isEnabled = csMyInvenData.FreeChargeCnt <= 0 ? false : true;
    }
}
