/*
 * On click, stores the index parsed from the parent's name (Item_3 gives 3) and notifies the
 * selection popup.
 */
using UnityEngine;

public class csMGBtDealerSel : MonoBehaviour {

    private void OnClick()
    {
        csTieMiniGame.DEALER_GALLERY_IDX = 
            int.Parse(transform.parent.name.Replace("Item_", string.Empty));

        FindObjectOfType<csPopupMGDealerSel>().SendMessage("ClickButton", transform.parent.name);
    }

}
