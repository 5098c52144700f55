/*
 * Runs the base button handling, then clears IsOpening on the nearest parent popup.
 */
using UnityEngine;

public class csMGBtGiveChipOK : csButtonBase {

    private void OnClick()
    {
        base.OnClick();

        gameObject.GetComponentInParent<csMGGiveChipPopup>().IsOpening = false;

    }
}
