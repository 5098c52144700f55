/*
 * Shows the player's game chips, scaled by 1000 and formatted, with a localized suffix. Each frame
 * it checks the event manager for a chip-change event. When it finds one it refreshes the label
 * and deletes the event, so the refresh happens once per change.
 */
using UnityEngine;

public class csGameChipCnt : MonoBehaviour
{
    void Start()
	{
        SetText();
    }

    void SetText()
    {
        GetComponent<UILabel>().text = csNumericaDef.GetCoinsToText(csMyInvenData.GAMECHIP_CNT * 1000m) + csLanguageMng.GetText("T_178");
    }
	
	void Update()
	{
        if (csEventMng.GetInstance().GetComponent<csEventMng>().IsEvent() &&
            csEventMng.GetInstance().GetComponent<csEventMng>().HaveEvent(csFlagDef.en_EVENT_KIND.CHIP_G_CHANGE))
        {
            SetText();
            csEventMng.GetInstance().GetComponent<csEventMng>().DeleteEvent(csFlagDef.en_EVENT_KIND.CHIP_G_CHANGE);
        }
    }
}
