/*
 * Closes the result screen by setting the scene state to DEFAULT, which csCharmRFCMng applies on
 * its next Update.
 */
using UnityEngine;


public class csBtRFCResultClose : csButtonBase
{
    void OnClick()
    {
        base.OnClick();

        csCharmRFCMng.SCENE_STATE = csFlagDef.en_CHARM_RFC_SCENE_STATE.DEFAULT;
    }
}
