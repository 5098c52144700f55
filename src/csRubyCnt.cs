/*
 * Shows the player's current ruby count as plain text. It refreshes the text once for each
 * ruby-change event found on the event manager and then deletes that event.
 */
using UnityEngine;

public class csRubyCnt : MonoBehaviour
{
    void Start()
    {
        SetText();
    }

    void SetText()
    {
        GetComponent<UILabel>().text = csMyInvenData.RubyNowCnt.ToString();
    }

    void Update()
	{
        if (csEventMng.GetInstance().GetComponent<csEventMng>().IsEvent() &&
            csEventMng.GetInstance().GetComponent<csEventMng>().HaveEvent(csFlagDef.en_EVENT_KIND.RUBY_CHANGE))
        {
            SetText();
            csEventMng.GetInstance().GetComponent<csEventMng>().DeleteEvent(csFlagDef.en_EVENT_KIND.RUBY_CHANGE);
        }
    }
}
