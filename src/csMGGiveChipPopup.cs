/*
 * Holds a single IsOpening flag that other components read and set; the OK button clears it.
 */
using UnityEngine;

public class csMGGiveChipPopup : MonoBehaviour {

    private bool m_bIsOpening;

    public bool IsOpening
    {
        get { return m_bIsOpening; }
        set { m_bIsOpening = value; }
    }
}
